/*
 * Edits one work-order fertilizer row in place. SetFieldWorkOrderFertilizer copies the fertilizer
 * name, rate, total quantity and both units from the row into string properties, then fills the
 * fertilizer and rate-unit pick lists from the row's database. From then on, each editable setter
 * and each pick command pushes a changed value back onto the wrapped row and calls Save at once.
 * Load-time values bypass those setters, so opening the editor saves nothing. Refresh reloads the
 * row and repeats the load with the kept app and user, so SetFieldWorkOrderFertilizer has to run
 * first.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderFertilizer_Editor_View.xaml
    /// </summary>
    public partial class FieldWorkOrderFertilizer_Editor_View : UserControl
    {
        public FieldWorkOrderFertilizer_Editor_View()
        {
            InitializeComponent();
        }
    }

    public class FieldWorkOrderFertilizer_Editor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The actual FieldWorkOrderFertilizer BaseRow this view model is wrapping
        /// </summary>
        public FieldWorkOrderFertilizer? FieldWorkOrderFertilizer { get; set; }

        public override Type WPFViewType()
        {
            return typeof(FieldWorkOrderFertilizer_Editor_View);
        }

        /// <summary>
        /// Set from the row in SetFieldWorkOrderFertilizer and returned as ID; it is Guid.Empty
        /// before that.
        /// </summary>
        public Guid FieldWorkOrderFertilizerID = Guid.Empty;

        public override Guid ID => FieldWorkOrderFertilizerID;

        /// <summary>
        /// Kept from SetFieldWorkOrderFertilizer. dbinfo drives both list lookups, and both fields
        /// are passed again by Refresh.
        /// </summary>
        private DBInfo? dbinfo;
        private ClientDeviceUser? clientDeviceUser;

        private string fertilizerName = "";

        /// <summary>
        /// Display only: this setter never touches the row, so it is safe to assign during loading
        /// and after a pick.
        /// </summary>
        public string FertilizerName
        {
            get { return fertilizerName; }
            set
            {
                fertilizerName = value;
                RaisePropertyChanged("FertilizerName");
            }
        }

        private string rate = "";

        /// <summary>
        /// Bound to the rate text. The typed text is always kept and announced. The row is updated
        /// only when one is wrapped and the text parses as a double.
        /// </summary>
        public string Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
                if (FieldWorkOrderFertilizer != null)
                {
                    double rateValue = 0;
                    // Parsing uses the current culture. Input such as "2,5kg" or an empty box
                    // fails, so the row keeps its old rate while the box shows the typed text.
                    if (double.TryParse(rate, out rateValue))
                    {
                        // Avoids a Save when nothing changed; for example, re-entering "100" over
                        // a stored 100 writes nothing.
                        if (FieldWorkOrderFertilizer.Rate != rateValue)
                        {
                            FieldWorkOrderFertilizer.Rate = rateValue;
                            FieldWorkOrderFertilizer.Save();
                        }
                    }
                }
            }
        }

        private string rateUnit = "";

        public string RateUnit
        {
            get
            {
                return rateUnit;
            }
            set
            {
                rateUnit = value;
                RaisePropertyChanged("RateUnit");
                if (FieldWorkOrderFertilizer != null)
                {
                    // Unit text is taken as typed; Save runs only when it differs from the row's
                    // RateUnit.
                    if (FieldWorkOrderFertilizer.RateUnit != rateUnit)
                    {
                        FieldWorkOrderFertilizer.RateUnit = rateUnit;
                        FieldWorkOrderFertilizer.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Unit choices, cleared and refilled by LoadRateUnits each time
        /// SetFieldWorkOrderFertilizer runs.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; } = [];


        private string totalRequired = "";

        /// <summary>
        /// Updates TotalQuantityOfProduct with the same rules as Rate; for example, "250" is saved
        /// only if the row holds a different number.
        /// </summary>
        public string TotalRequired
        {
            get
            {
                return totalRequired;
            }
            set
            {
                totalRequired = value;
                RaisePropertyChanged("TotalRequired");
                if (FieldWorkOrderFertilizer != null)
                {
                    double totalRequiredValue = 0;
                    if (double.TryParse(totalRequired, out totalRequiredValue))
                    {
                        if (FieldWorkOrderFertilizer.TotalQuantityOfProduct != totalRequiredValue)
                        {
                            FieldWorkOrderFertilizer.TotalQuantityOfProduct = totalRequiredValue;
                            FieldWorkOrderFertilizer.Save();
                        }
                    }
                }
            }
        }

        private string totalRequiredUnit = "";

        public string TotalRequiredUnit
        {
            get
            {
                return totalRequiredUnit;
            }
            set
            {
                totalRequiredUnit = value;
                RaisePropertyChanged("TotalRequiredUnit");
                if (FieldWorkOrderFertilizer != null)
                {
                    // Writes and saves only a changed unit string.
                    if (FieldWorkOrderFertilizer.TotalQuantityUnit != totalRequiredUnit)
                    {
                        FieldWorkOrderFertilizer.TotalQuantityUnit = totalRequiredUnit;
                        FieldWorkOrderFertilizer.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Fertilizer choices. Each entry holds FertilizerName as text and FertilizerID as ID, and
        /// SelectFertilizerCommand copies that ID onto the row.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fertilizers { get; set; } = [];

        public FieldWorkOrderFertilizer_Editor_ViewModel()
            : base()
        {
            // Every instance gets its own new SourceScreen id.
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// Must run before the editor is used or refreshed, since the setters, commands and loaders
        /// all read the fields assigned here.
        /// </summary>
        public void SetFieldWorkOrderFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderFertilizer fieldWorkOrderFertilizer)
        {
            App = app;
            dbinfo = fieldWorkOrderFertilizer.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            FieldWorkOrderFertilizer = fieldWorkOrderFertilizer;
            FieldWorkOrderFertilizerID = fieldWorkOrderFertilizer.FieldWorkOrderFertilizerID;

            // Assigned through the property, because FertilizerName has no save side effect.
            FertilizerName = fieldWorkOrderFertilizer.Fertilizer.FertilizerName;

            // Backing fields are set directly and announced by hand so the saving setters are
            // skipped. Otherwise, loading would parse the values again and could call Save.
            this.rate = fieldWorkOrderFertilizer.Rate.ToString();
            RaisePropertyChanged("Rate");

            this.rateUnit = fieldWorkOrderFertilizer.RateUnit;
            RaisePropertyChanged("RateUnit");

            this.totalRequired = fieldWorkOrderFertilizer.TotalQuantityOfProduct.ToString();
            RaisePropertyChanged("TotalRequired");

            this.totalRequiredUnit = fieldWorkOrderFertilizer.TotalQuantityUnit;
            RaisePropertyChanged("TotalRequiredUnit");

            // Both loaders run after dbinfo is assigned, because each reads it.
            this.LoadFertilizers();
            this.LoadRateUnits();
        }


        /// <summary>
        /// Clears Fertilizers first so repeated loads do not stack duplicates, then adds one entry
        /// per fertilizer in the row's database.
        /// </summary>
        private void LoadFertilizers()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(Fertilizers);
            foreach (var f in Common.Fertilizers(dbinfo))
            {
                UnLinkedComboBoxTextAndIDViewModel newVM = new(f.FertilizerName, f.FertilizerID);
                Fertilizers.Add(newVM);
            }
        }

        private void LoadRateUnits()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(RateUnits);
            // One text entry per rate unit found in the row's database.
            foreach (var u in Common.FertilizerRateUnits(dbinfo))
            {
                RateUnits.Add(new UnLinkedComboBoxTextViewModel(u.Unit));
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

        /// <summary>
        /// A new command object is built on each read. Choosing an entry with a different ID stores
        /// that FertilizerID, saves, and then shows the new name. Choosing the current fertilizer
        /// changes nothing.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> SelectFertilizerCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Parameters of any other type are ignored.
                    if (viewModelBase is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = viewModelBase as UnLinkedComboBoxTextAndIDViewModel;
                        if (FieldWorkOrderFertilizer.FertilizerID != vm!.ID)
                        {
                            FieldWorkOrderFertilizer.FertilizerID = vm.ID;
                            FieldWorkOrderFertilizer.Save();
                            FertilizerName = vm.Text;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Passes the chosen unit's text to the RateUnit setter, which saves only on an actual
        /// change.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseRateUnitCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        var vm = viewModelBase as UnLinkedComboBoxTextViewModel;
                        RateUnit = vm.Text;
                    }
                });
            }
        }

        /// <summary>
        /// Reloads the row from storage, then reruns SetFieldWorkOrderFertilizer with the kept app
        /// and user to rebuild every property and both lists.
        /// </summary>
        public override void Refresh()
        {
            FieldWorkOrderFertilizer.Reload();
            SetFieldWorkOrderFertilizer(App, clientDeviceUser, FieldWorkOrderFertilizer);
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
