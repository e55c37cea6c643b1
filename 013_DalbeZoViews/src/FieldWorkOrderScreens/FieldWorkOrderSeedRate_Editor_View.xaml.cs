/*
 * Edits one seed rate of a field work order, saving each change as soon as it is made. The Rate,
 * RateUnit, TotalRequired and TotalRequiredUnit setters write their value to the record and call
 * Save whenever the value differs from the record. SetFieldWorkOrderSeedRate fills the backing
 * fields directly and raises notifications itself, so loading a record never triggers a save. It
 * then fills RateUnits from the fertilizer rate units of the record's database.
 * ChooseRateUnitCommand sets RateUnit from the picked item, and that setter saves the choice.
 */
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;

using CropRecordsWPF;
using DalbeZo;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderSeedRate_Editor_View.xaml
    /// </summary>
    public partial class FieldWorkOrderSeedRate_Editor_View : UserControl
    {
        public FieldWorkOrderSeedRate_Editor_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Until SetFieldWorkOrderSeedRate runs, the record is null, so edits only change the displayed
    /// text.
    /// </summary>
    public class FieldWorkOrderSeedRate_Editor_ViewModel : ViewModelBase
    {
        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;

        public FieldWorkOrderSeedRate FieldWorkOrderSeedRate { get; set; }
        public Guid FieldWorkOrderSeedRateID = Guid.Empty;

        /// <summary>
        /// Tells callers which view class shows this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FieldWorkOrderSeedRate_Editor_View);
        }

        public override Guid ID
        {
            get { return this.FieldWorkOrderSeedRateID; }
        }

        private string cropVarietyName = "";
        public string CropVarietyName
        {
            get { return cropVarietyName; }
            set
            {
                this.cropVarietyName = value;
                RaisePropertyChanged("CropVarietyName");
            }
        }

        private string rate = "";
        public string Rate
        {
            get { return rate; }
            set
            {
                this.rate = value;
                RaisePropertyChanged("Rate");

                // With no record set, the text is stored and shown but nothing is saved.
                if (this.FieldWorkOrderSeedRate != null)
                {
                    double newValue = 0.0;
                    // The parse uses the current culture. If the text does not parse, it is still
                    // shown but the record is left unchanged. For example, "12a" is not saved.
                    // With a stored rate of 10, "12" sets the rate to 12 and saves. "12.0" against
                    // a stored 12 equals the stored value, so no save happens.
                    if (Double.TryParse(this.rate, out newValue) == true && newValue != this.FieldWorkOrderSeedRate.Rate)
                    {
                        this.FieldWorkOrderSeedRate.Rate = newValue;
                        this.FieldWorkOrderSeedRate.Save();
                    }
                }
            }
        }

        private string rateUnit = "";
        public string RateUnit
        {
            get { return rateUnit; }
            set
            {
                this.rateUnit = value;
                RaisePropertyChanged("RateUnit");

                if (this.FieldWorkOrderSeedRate != null)
                {
                    // This is an ordinary string comparison. Picking the unit the record already
                    // has causes no extra Save.
                    if (this.FieldWorkOrderSeedRate.RateUnit != this.rateUnit)
                    {
                        this.FieldWorkOrderSeedRate.RateUnit = this.rateUnit;
                        this.FieldWorkOrderSeedRate.Save();
                    }
                }
            }
        }

        private string totalRequired = "";
        public string TotalRequired
        {
            get { return totalRequired; }
            set
            {
                this.totalRequired = value;
                RaisePropertyChanged("TotalRequired");

                if (this.FieldWorkOrderSeedRate != null)
                {
                    double newValue = 0.0;
                    // Works like Rate: the text must parse as a double and differ from the stored
                    // total before anything is saved.
                    if (Double.TryParse(this.totalRequired, out newValue) == true && newValue != this.FieldWorkOrderSeedRate.TotalRequired)
                    {
                        this.FieldWorkOrderSeedRate.TotalRequired = newValue;
                        this.FieldWorkOrderSeedRate.Save();
                    }
                }
            }
        }

        private string totalRequiredUnit = "";
        public string TotalRequiredUnit
        {
            get { return totalRequiredUnit; }
            set
            {
                this.totalRequiredUnit = value;
                RaisePropertyChanged("TotalRequiredUnit");

                if (this.FieldWorkOrderSeedRate != null)
                {
                    // Works like RateUnit: the record is saved only when the unit text actually
                    // changes.
                    if (this.FieldWorkOrderSeedRate.TotalRequiredUnit != this.totalRequiredUnit)
                    {
                        this.FieldWorkOrderSeedRate.TotalRequiredUnit = this.totalRequiredUnit;
                        this.FieldWorkOrderSeedRate.Save();
                    }
                }
            }
        }

        /// <summary>
        /// LoadRateUnits clears and refills this same list instance, so bound controls see the
        /// changes through the BindingList. The setter raises no notification.
        /// </summary>
        private BindingList<UnLinkedComboBoxTextViewModel> rateUnits = new BindingList<UnLinkedComboBoxTextViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits
        {
            get { return rateUnits; }
            set
            {
                this.rateUnits = value;
            }
        }

        public FieldWorkOrderSeedRate_Editor_ViewModel()
        {
            SourceScreen = Guid.NewGuid();
        }

        public void SetFieldWorkOrderSeedRate(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderSeedRate fieldWorkOrderSeedRate)
        {
            this.App = app;
            this.dbinfo = fieldWorkOrderSeedRate.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            this.FieldWorkOrderSeedRate = fieldWorkOrderSeedRate;
            this.FieldWorkOrderSeedRateID = fieldWorkOrderSeedRate.FieldWorkOrderSeedRateID;
            // If the record has no CropPlantingVariety, the name falls back to "".
            this.CropVarietyName = fieldWorkOrderSeedRate.CropPlantingVariety?.CropAndVarietyPlantedString ?? "";

            // Assigning the backing fields skips the setters, so loading values never calls Save.
            // Each RaisePropertyChanged still refreshes the view.
            this.rate = fieldWorkOrderSeedRate.Rate.ToString();
            RaisePropertyChanged("Rate");
            this.rateUnit = fieldWorkOrderSeedRate.RateUnit;
            RaisePropertyChanged("RateUnit");
            this.totalRequired = fieldWorkOrderSeedRate.TotalRequired.ToString();
            RaisePropertyChanged("TotalRequired");
            this.totalRequiredUnit = fieldWorkOrderSeedRate.TotalRequiredUnit;
            RaisePropertyChanged("TotalRequiredUnit");

            // This must follow the dbinfo assignment above, because the unit list is read from
            // that database.
            LoadRateUnits();
        }

        private void LoadRateUnits()
        {
            // The list is cleared first so that a repeated Set or Refresh does not duplicate the
            // units.
            ViewModelBase_Manager.ClearBindingList(this.RateUnits);

            foreach (FertilizerRateUnit type in Common.FertilizerRateUnits(this.dbinfo))
            {
                // Each fertilizer rate unit's Unit text becomes one plain text choice.
                this.RateUnits.Add(new UnLinkedComboBoxTextViewModel(type.Unit));
            }
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public RelayCommand<ViewModelBaseWPF> ChooseRateUnitCommand
        {
            get
            {
                // A new command is built on each read. A parameter that is not an
                // UnLinkedComboBoxTextViewModel is ignored.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) => {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel viewModel = viewModelBase as UnLinkedComboBoxTextViewModel;
                        // Assigns through the setter, so the chosen unit is written to the record
                        // and saved.
                        this.RateUnit = viewModel.Text;
                    }
                    return;
                });
            }
        }

        public override void Refresh()
        {
            // Reloading and then calling Set refreshes every field without saving, because Set
            // bypasses the setters.
            this.FieldWorkOrderSeedRate.Reload();
            SetFieldWorkOrderSeedRate(this.App, this.clientDeviceUser, this.FieldWorkOrderSeedRate);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {

        }
    }
}
