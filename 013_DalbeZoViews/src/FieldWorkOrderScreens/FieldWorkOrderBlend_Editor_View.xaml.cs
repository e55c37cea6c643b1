/*
 * Lets a user edit one work-order blend row in place. SetFieldWorkOrderBlend copies the row's
 * blend description, rate, total quantity and their units into string properties, then fills the
 * blend and rate-unit pick lists. After that, each editable setter or pick command writes a
 * changed value straight back to the wrapped row and calls Save, so there is no separate save
 * step. Initial values go in through the backing fields, so loading never triggers a save. Refresh
 * reloads the row and repeats the same load with the app, user and farm kept from the first call,
 * so SetFieldWorkOrderBlend must run first.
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
    /// Interaction logic for FieldWorkOrderBlend_Editor_View.xaml
    /// </summary>
    public partial class FieldWorkOrderBlend_Editor_View : UserControl
    {
        public FieldWorkOrderBlend_Editor_View()
        {
            InitializeComponent();
        }
    }

    public class FieldWorkOrderBlend_Editor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The actual FieldWorkOrderBlend BaseRow this view model is wrapping
        /// </summary>
        public FieldWorkOrderBlend? FieldWorkOrderBlend { get; set; }

        public override Type WPFViewType()
        {
            return typeof(FieldWorkOrderBlend_Editor_View);
        }

        /// <summary>
        /// Copied from the row in SetFieldWorkOrderBlend and returned as ID; it stays Guid.Empty
        /// until then.
        /// </summary>
        public Guid FieldWorkOrderBlendID = Guid.Empty;

        public override Guid ID => FieldWorkOrderBlendID;

        /// <summary>
        /// Kept from SetFieldWorkOrderBlend. dbinfo feeds the rate-unit lookup and farm feeds the
        /// blend lookup. Refresh passes all three back into SetFieldWorkOrderBlend.
        /// </summary>
        private DBInfo? dbinfo;
        private ClientDeviceUser? clientDeviceUser;
        private Farm_Desktop? farm;

        private string blendName = "";

        /// <summary>
        /// Display only: unlike the other properties, this setter writes nothing to the row, so
        /// SetFieldWorkOrderBlend can assign it through the property.
        /// </summary>
        public string BlendName
        {
            get { return blendName; }
            set
            {
                blendName = value;
                RaisePropertyChanged("BlendName");
            }
        }

        private string rate = "";

        /// <summary>
        /// Bound to the rate text. The text is always stored and announced, but the row changes
        /// only when a row is wrapped and the text parses as a double.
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
                if (FieldWorkOrderBlend != null)
                {
                    double rateValue = 0;
                    // TryParse follows the current culture. Text such as "abc" or an empty box
                    // fails, which leaves the row untouched while the box still shows what was
                    // typed.
                    if (double.TryParse(rate, out rateValue))
                    {
                        // Skips Save when the parsed value already matches the row; for example,
                        // typing "12.5" over a stored 12.5 writes nothing.
                        if (FieldWorkOrderBlend.Rate != rateValue)
                        {
                            FieldWorkOrderBlend.Rate = rateValue;
                            FieldWorkOrderBlend.Save();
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
                // Unit text is stored as typed, with no parsing. Save runs only when it differs
                // from the row's current RateUnit.
                if (FieldWorkOrderBlend != null)
                {
                    if (FieldWorkOrderBlend.RateUnit != rateUnit)
                    {
                        FieldWorkOrderBlend.RateUnit = rateUnit;
                        FieldWorkOrderBlend.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Choices for the rate-unit pick list, emptied and rebuilt by LoadRateUnits on each
        /// SetFieldWorkOrderBlend.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; } = [];


        private string totalRequired = "";

        /// <summary>
        /// Writes TotalQuantityOfProduct with the same parse, compare and save steps as Rate; for
        /// example, "40" saves 40 when the row holds any other value.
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
                if (FieldWorkOrderBlend != null)
                {
                    double totalRequiredValue = 0;
                    if (double.TryParse(totalRequired, out totalRequiredValue))
                    {
                        if (FieldWorkOrderBlend.TotalQuantityOfProduct != totalRequiredValue)
                        {
                            FieldWorkOrderBlend.TotalQuantityOfProduct = totalRequiredValue;
                            FieldWorkOrderBlend.Save();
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
                if (FieldWorkOrderBlend != null)
                {
                    // Only a different unit string is written and saved.
                    if (FieldWorkOrderBlend.TotalQuantityUnit != totalRequiredUnit)
                    {
                        FieldWorkOrderBlend.TotalQuantityUnit = totalRequiredUnit;
                        FieldWorkOrderBlend.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Blend choices for the picker. Each entry carries the blend's Description as text and its
        /// BlendID as ID, which SelectBlendCommand copies to the row.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Blends { get; set; } = [];

        public FieldWorkOrderBlend_Editor_ViewModel()
            : base()
        {
            // Each instance gets its own new SourceScreen id.
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// Must be called before the view is used or Refresh runs, because every setter, command
        /// and lookup reads the fields set here.
        /// </summary>
        public void SetFieldWorkOrderBlend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderBlend fieldWorkOrderBlend, Farm_Desktop farm)
        {
            App = app;
            dbinfo = fieldWorkOrderBlend.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            FieldWorkOrderBlend = fieldWorkOrderBlend;
            FieldWorkOrderBlendID = fieldWorkOrderBlend.FieldWorkOrderBlendID;
            this.farm = farm;

            // Assigned through the property, because BlendName never saves.
            BlendName = fieldWorkOrderBlend.Blend.Description;

            // The edited values are written to their backing fields and announced by hand,
            // bypassing the setters, so loading does not parse them again or call Save on the row.
            this.rate = fieldWorkOrderBlend.Rate.ToString();
            RaisePropertyChanged("Rate");

            this.rateUnit = fieldWorkOrderBlend.RateUnit;
            RaisePropertyChanged("RateUnit");

            this.totalRequired = fieldWorkOrderBlend.TotalQuantityOfProduct.ToString();
            RaisePropertyChanged("TotalRequired");

            this.totalRequiredUnit = fieldWorkOrderBlend.TotalQuantityUnit;
            RaisePropertyChanged("TotalRequiredUnit");

            // Runs after dbinfo and farm are assigned, since the two loaders read them.
            this.LoadBlends();
            this.LoadRateUnits();
        }

        /// <summary>
        /// Empties Blends first, so repeated loads such as Refresh do not duplicate entries, then
        /// adds one entry per blend of the kept farm.
        /// </summary>
        private void LoadBlends()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(Blends);
            foreach (var b in Farm_Manager.Blends(farm))
            {
                UnLinkedComboBoxTextAndIDViewModel newVM = new(b.Description, b.BlendID);
                Blends.Add(newVM);
            }
        }


        private void LoadRateUnits()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(RateUnits);
            // Units come from the database the row belongs to, with one text entry per unit.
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
        /// A new command object is built on each read. Picking an entry whose ID differs from the
        /// row's BlendID saves the new ID and then updates BlendName. Picking the current blend
        /// changes nothing.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> SelectBlendCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Parameters of any other type are ignored.
                    if (viewModelBase is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        var vm = viewModelBase as UnLinkedComboBoxTextAndIDViewModel;
                        if (FieldWorkOrderBlend.BlendID != vm!.ID)
                        {
                            FieldWorkOrderBlend.BlendID = vm.ID;
                            FieldWorkOrderBlend.Save();
                            BlendName = vm.Text;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Sends the picked unit's text through the RateUnit setter, which saves only if the unit
        /// differs from the row.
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
        /// Reloads the row, then reruns SetFieldWorkOrderBlend with the kept app, user and farm to
        /// rebuild every property and both lists.
        /// </summary>
        public override void Refresh()
        {
            FieldWorkOrderBlend.Reload();
            SetFieldWorkOrderBlend(App, clientDeviceUser, FieldWorkOrderBlend, farm);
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
