/*
 * Turns one product of a field work order into display strings for a results row and lets the user
 * open a rate calculator for its total. SetFieldWorkOrderProduct must run first: it stores the
 * app, product and work order that TotalReqPressed later passes to the calculator, and it fills
 * the rate and total strings. The calculator view-model receives this instance as its parent.
 * datafromCalcWindow refreshes the rate and the unit-suffixed total from a product object passed
 * in.
 */
using DalbeZo.Views;
using CropRecordsPCL;
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows.Input;
using System.Windows.Controls;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    public class AddSprayToMultiple_Results_Row_Product_ViewModel : ViewModelBase
    {

        private string productName = "";
        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                RaisePropertyChanged("ProductName");

            }
        }

        private string rate;
        public string Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
            }
        }

        private string rateUnit;
       public string RateUnit
        {
            get { return rateUnit; }
            set
            {
                rateUnit = value;
                OnPropertyChanged("RateUnit");
            }
        }
        private string totalRequiredWithUnit;
        public string TotalRequiredWithUnit
        {
            get { return totalRequiredWithUnit; }
            set
            {
                totalRequiredWithUnit = value;
                OnPropertyChanged("TotalRequiredWithUnit");
            }
        }

        private string totalRequired;
        public string TotalRequired
        {
            get { return totalRequired; }
            set
            {
                totalRequired = value;
                OnPropertyChanged("TotalRequired");
            }
        }

        private string totalRequiredUnit;
        public string TotalRequiredUnit
        {
            get { return totalRequiredUnit; }
            set
            {
                totalRequiredUnit = value;
                OnPropertyChanged("TotalRequiredUnit");
            }
        }
        public string rateunit;
        public double acres;
        private FieldWorkOrderProduct fieldWorkOrderProduct;
        private FieldWorkOrder fieldWorkOrder;
      public  AddSprayToMultiple_Results_Row_Product_ViewModel()
        {

        }
        /// <summary>
        /// Rate joins the rate text and the rate type with a space, so a rate of "1.5" shows as
        /// "1.5", a space, then the rate type.
        /// </summary>
        public void SetFieldWorkOrderProduct(CropRecordsApp app, FieldWorkOrderProduct fieldWorkOrderProduct1,FieldWorkOrder fieldWorkOrder )
        {
            App = app;
            fieldWorkOrderProduct = fieldWorkOrderProduct1;
            this.fieldWorkOrder = fieldWorkOrder;
            this.ProductName = fieldWorkOrderProduct.HerbicideName;
            Rate = fieldWorkOrderProduct1.Rate+" "+ fieldWorkOrderProduct1.RateType;
            // rateunit keeps the rate type only when rate text is present, and an empty rate
            // leaves it empty; a null Rate is not equal to "", so it takes the first branch.
            if (fieldWorkOrderProduct1.Rate != "")
            {
                rateunit = fieldWorkOrderProduct1.RateType.ToString();
            }
            else
            {
                rateunit = "";
            }
            // The "0.##" format rounds to two decimals and drops trailing zeros, so 3.456 shows as
            // "3.46" and 8.0 as "8". The unit-suffixed version adds a space and TotalQuantityUnit.
            TotalRequired = fieldWorkOrderProduct.TotalQuantityOfProduct.ToString("0.##");
            TotalRequiredWithUnit = fieldWorkOrderProduct.TotalQuantityOfProduct.ToString("0.##") + " "+ fieldWorkOrderProduct.TotalQuantityUnit;
            TotalRequiredUnit = fieldWorkOrderProduct.TotalQuantityUnit;
        }
        /// <summary>
        /// The total here uses default ToString rather than "0.##". A zero total leaves the
        /// previous TotalRequiredWithUnit in place. TotalRequired and TotalRequiredUnit are not
        /// touched.
        /// </summary>
        public void datafromCalcWindow( FieldWorkOrderProduct fieldWorkOrderProduct)
        {
            Rate = fieldWorkOrderProduct.Rate + " " + fieldWorkOrderProduct.RateType;
            if(fieldWorkOrderProduct.TotalQuantityOfProduct != 0)
            {
                TotalRequiredWithUnit = fieldWorkOrderProduct.TotalQuantityOfProduct.ToString()+" " +fieldWorkOrderProduct.TotalQuantityUnit;
            }
        }

        ICommand _editCommandTotalReq;

        /// <summary>
        /// Created on first read and then cached, so every binding gets the same command instance.
        /// </summary>
        public ICommand EditCommandTotalReq
        {
            get
            {
                if (_editCommandTotalReq == null)
                    _editCommandTotalReq = new DelegateCommand(this.TotalReqPressed);
                return _editCommandTotalReq;
            }
        }

        /// <summary>
        /// Passes on the product and work order stored by SetFieldWorkOrderProduct; if that method
        /// never ran, both are still null.
        /// </summary>
        public void TotalReqPressed()
        {
            RaiseTotalRateCalculatorWindow(fieldWorkOrderProduct,fieldWorkOrder,this);


        }

        /// <summary>
        /// Seeds a calculator view-model with the product, the work order and this row-product as
        /// its parent, then shows it with showDialog false in a resizable window. The window is 400
        /// narrower and 190 shorter than the main form, so a 1600×900 form gives 1200×710.
        /// </summary>
        public void RaiseTotalRateCalculatorWindow(FieldWorkOrderProduct fieldWorkOrderProduct, FieldWorkOrder fieldWorkOrder, AddSprayToMultiple_Results_Row_Product_ViewModel parentTotalRateViewModel)
        {
            RecommendedHerbicidesTotalCalcViewModel recommendedHerbicidesTotalCalcViewModel = new RecommendedHerbicidesTotalCalcViewModel();

            recommendedHerbicidesTotalCalcViewModel.SetTotalCalcWindowApp(fieldWorkOrderProduct, fieldWorkOrder, parentTotalRateViewModel);

            // Launch the generic WPF window
            App.DisplayWPFWindow(
                tabbedView: null,
                showDialog: false,
                title: "Rate Calculator",
                resizeMode: System.Windows.ResizeMode.CanResizeWithGrip,
                content: new RecommandedHerbicidesTotalCalculator(),
                viewModel: recommendedHerbicidesTotalCalcViewModel,
                width: App.MainForm.Width - 400,
                height: App.MainForm.Height - 190
                );
        }
    }
}
