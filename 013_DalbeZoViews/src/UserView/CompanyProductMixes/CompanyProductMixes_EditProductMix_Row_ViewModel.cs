/*
 * Edits one product line of a product mix and writes each change straight to its ProductMixProduct
 * record. SetProductMixProduct must run first: it stores the record, copies its fields into
 * backing fields without saving, and fills Rates with the known rates of the linked herbicide.
 * Each property setter and choose command reloads the record, compares, and saves only when
 * something differs. Choosing a herbicide from the list links its ID and copies its rainfast hours
 * and group, while typing a name unlinks it; both rebuild Rates. Picking a rate copies its value
 * and unit into this row.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public class CompanyProductMixes_EditProductMix_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Record behind this row; it stays null until SetProductMixProduct, so any setter or
        /// command used before that throws.
        /// </summary>
        private ProductMixProduct productMixProduct;

        /// <summary>
        /// Copy of the record's ID, Guid.Empty until SetProductMixProduct runs.
        /// </summary>
        public Guid ProductMixProductID = Guid.Empty;

        private string _herbicide;
        public string Herbicide
        {
            get { return _herbicide; }
            set
            {
                _herbicide = value;
                RaisePropertyChanged("Herbicide");
                // Reload comes before the comparison, so Save runs only when the values differ
                // from the reloaded record.
                productMixProduct.Reload();
                Guid nullGuid = Guid.Empty;
                // Free-typed text is stored as a name with an empty herbicide ID, so even a name
                // that matches a listed herbicide drops the link, and Rates is rebuilt from the
                // record's herbicide.
                if (productMixProduct.HerbicideID != nullGuid ||
                    productMixProduct.HerbicideName != _herbicide)
                {
                    productMixProduct.HerbicideID = nullGuid;
                    productMixProduct.HerbicideName = _herbicide;
                    productMixProduct.Save();
                    GetRates();
                }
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
                // Same reload, compare and save steps as Herbicide; the rate is kept as text
                // exactly as typed, with no number parsing.
                productMixProduct.Reload();
                if (productMixProduct.Rate != rate)
                {
                    productMixProduct.Rate = rate;
                    productMixProduct.Save();
                }
            }
        }

        /// <summary>
        /// Rate choices for the current herbicide, rebuilt by GetRates; it is empty when the
        /// record's herbicide is not in the database.
        /// </summary>
        public BindingList<CompanyProductMixes_EditProductMix_Rate_ViewModel> Rates { get; set; }

        private string _rateUnit;
        public string RateUnit
        {
            get { return _rateUnit; }
            set
            {
                _rateUnit = value;
                RaisePropertyChanged("RateUnit");
                productMixProduct.Reload();
                if (productMixProduct.RateType != _rateUnit)
                {
                    productMixProduct.RateType = _rateUnit;
                    productMixProduct.Save();
                }
            }
        }

        private string _notes;
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                RaisePropertyChanged("Notes");
                productMixProduct.Reload();
                if (productMixProduct.Notes != _notes)
                {
                    productMixProduct.Notes = _notes;
                    productMixProduct.Save();
                }
            }
        }

        private string _hoursRainfast;
        public string HoursRainfast
        {
            get { return _hoursRainfast; }
            set
            {
                _hoursRainfast = value;
                RaisePropertyChanged("HoursRainfast");
                productMixProduct.Reload();
                if (productMixProduct.HoursRainFast != _hoursRainfast)
                {
                    productMixProduct.HoursRainFast = _hoursRainfast;
                    productMixProduct.Save();
                }
            }
        }

        private string _herbicideGroup;
        public string HerbicideGroup
        {
            get { return _herbicideGroup; }
            set
            {
                _herbicideGroup = value;
                RaisePropertyChanged("HerbicideGroup");
                productMixProduct.Reload();
                if (productMixProduct.HerbicideGroup != _herbicideGroup)
                {
                    productMixProduct.HerbicideGroup = _herbicideGroup;
                    productMixProduct.Save();
                }
            }
        }

        private RelayCommand<ViewModelBaseWPF> chooseHerbicideCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseHerbicideCommand
        {
            get
            {
                return chooseHerbicideCommand
                    ?? (chooseHerbicideCommand = new RelayCommand<ViewModelBaseWPF>(ChooseHerbicideAction));
            }
        }
        private async Task ChooseHerbicideAction(ViewModelBaseWPF? vm)
        {
            // A null parameter, or any item that is not a text-and-ID combo item, is ignored.
            if (vm == null) return;
            if (vm is UnLinkedComboBoxTextAndIDViewModel == false) return;

            UnLinkedComboBoxTextAndIDViewModel item = (UnLinkedComboBoxTextAndIDViewModel)vm;
            // Writes the backing field instead of the Herbicide property, because that setter
            // would clear the herbicide ID and save a second time.
            _herbicide = item.Text;
            RaisePropertyChanged("Herbicide");

            Guid herbicideID = item.ID;

            productMixProduct.Reload();
            Herbicide herbicide = new Herbicide(productMixProduct.DBInfo, herbicideID);

            // Rainfast hours and group are copied only from a herbicide found in the database; for
            // an unknown ID the row keeps its previous values.
            if (herbicide.ExistsInDatabase)
            {
                _hoursRainfast = herbicide.HoursRainFast;
                RaisePropertyChanged("HoursRainfast");
                _herbicideGroup = herbicide.HerbicideGroup;
                RaisePropertyChanged("HerbicideGroup");
            }

            // One Save covers all four fields and runs only when at least one of them differs from
            // the reloaded record.
            if (productMixProduct.HerbicideID != herbicideID ||
                productMixProduct.HerbicideName != _herbicide ||
                productMixProduct.HoursRainFast != _hoursRainfast ||
                productMixProduct.HerbicideGroup != _herbicideGroup
                )
            {
                productMixProduct.HerbicideID = herbicideID;
                productMixProduct.HerbicideName = _herbicide;
                productMixProduct.HoursRainFast = _hoursRainfast;
                productMixProduct.HerbicideGroup = _herbicideGroup;
                productMixProduct.Save();
            }
            // Rates is rebuilt even when nothing was saved.
            GetRates();
        }

        private RelayCommand<ViewModelBaseWPF> chooseRateUnitCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseRateUnitCommand
        {
            get
            {
                return chooseRateUnitCommand
                    ?? (chooseRateUnitCommand = new RelayCommand<ViewModelBaseWPF>(ChooseRateUnitAction));
            }
        }
        private async Task ChooseRateUnitAction(ViewModelBaseWPF? vm)
        {
            if (vm != null)
            {
                if (vm is UnLinkedComboBoxTextViewModel)
                {
                    UnLinkedComboBoxTextViewModel item = (UnLinkedComboBoxTextViewModel)vm;
                    // Same steps as the RateUnit setter, done inline on the backing field; items
                    // of any other type are ignored.
                    _rateUnit = item.Text;
                    RaisePropertyChanged("RateUnit");

                    productMixProduct.Reload();
                    if (productMixProduct.RateType != _rateUnit)
                    {
                        productMixProduct.RateType = _rateUnit;
                        productMixProduct.Save();
                    }
                }
            }
        }

        private RelayCommand<ViewModelBaseWPF> _chooseRateCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseRateCommand
        {
            get
            {
                return _chooseRateCommand
                    ?? (_chooseRateCommand = new RelayCommand<ViewModelBaseWPF>(ChooseRateAction));
            }
        }
        private async Task ChooseRateAction(ViewModelBaseWPF? vm)
        {
            if (vm == null) return;
            if (vm is CompanyProductMixes_EditProductMix_Rate_ViewModel == false) return;

            CompanyProductMixes_EditProductMix_Rate_ViewModel rate = (CompanyProductMixes_EditProductMix_Rate_ViewModel)vm;

            // Copies both the value and the unit from the chosen rate, then saves both in one Save
            // if either differs.
            this.rate = rate.Rate;
            _rateUnit = rate.RateUnit;
            RaisePropertyChanged("Rate");
            RaisePropertyChanged("RateUnit");

            productMixProduct.Reload();
            if (productMixProduct.RateType != _rateUnit || productMixProduct.Rate != this.rate)
            {
                productMixProduct.Rate = this.rate;
                productMixProduct.RateType = _rateUnit;
                productMixProduct.Save();
            }
        }

        private ICommand deleteProductMixProductCommand;
        public ICommand DeleteProductMixProductCommand
        {
            get
            {
                return deleteProductMixProductCommand
                    ?? (deleteProductMixProductCommand = new DelegateCommand(DeleteProductMixProductAction));

            }
        }

        public void DeleteProductMixProductAction()
        {
            // The record is deleted only when the user presses OK; Cancel leaves it untouched.
            var result = MessageBox.Show("Are you sure you want to delete this product?", "Confirm Delete!", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                productMixProduct.Delete();
            }
        }

        public CompanyProductMixes_EditProductMix_Row_ViewModel()
        {
            this.Rates = new BindingList<CompanyProductMixes_EditProductMix_Rate_ViewModel>();
        }

        public void SetProductMixProduct(CropRecordsApp App, ProductMixProduct productMixProduct)
        {
            this.App = App;
            this.productMixProduct = productMixProduct;

            ProductMixProductID = productMixProduct.ProductMixProductID;
            // Fields are assigned directly rather than through the setters, which would reload and
            // save the record once per field while it is being loaded.
            _herbicide = productMixProduct.HerbicideName;
            rate = productMixProduct.Rate;
            _rateUnit = productMixProduct.RateType;
            _notes = productMixProduct.Notes;
            _hoursRainfast = productMixProduct.HoursRainFast;
            _herbicideGroup = productMixProduct.HerbicideGroup;
            RaisePropertyChanged("Herbicide");
            RaisePropertyChanged("Rate");
            RaisePropertyChanged("RateUnit");
            RaisePropertyChanged("Notes");
            RaisePropertyChanged("HoursRainfast");
            RaisePropertyChanged("HerbicideGroup");

            // Fills the rate choices for whatever herbicide the record already links.
            GetRates();
        }
        private void GetRates()
        {
            // Clearing first makes repeated calls replace the list rather than append to it; each
            // HerbicideRate becomes one rate view model.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Rates);
            CropRecordsClientDB.Herbicide herb = productMixProduct.Herbicide;
            if (herb.ExistsInDatabase)
            {
                List<HerbicideRate> rates = Herbicide_Manager.HerbicideRates(herb);
                foreach (HerbicideRate rate in rates)
                {
                    CompanyProductMixes_EditProductMix_Rate_ViewModel rvm = new CompanyProductMixes_EditProductMix_Rate_ViewModel();
                    rvm.SetHerbicideRate(rate);
                    Rates.Add(rvm);
                }
            }
        }

    }
}
