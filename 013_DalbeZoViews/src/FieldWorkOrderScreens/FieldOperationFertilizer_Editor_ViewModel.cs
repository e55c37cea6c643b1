/*
 * Edits one fertilizer entry of a field operation and writes each accepted change straight to the
 * entity, which saves itself. SetFieldOperationFertilizer must run first. It stores the app,
 * database info and user, copies the entity's fertilizer name, rate and rate unit into bindable
 * strings, and fills both combo box lists from the database. After that, the Rate and RateUnit
 * setters and the two combo box commands push changed values into the entity and call Save at
 * once, so there is no separate commit step. Refresh reloads the entity and repeats the whole
 * setup.
 */
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    public class FieldOperationFertilizer_Editor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Unset until SetFieldOperationFertilizer copies it from the entity. LoadFertilizers and
        /// LoadRateUnits both read through it, so they run only at the end of that setup.
        /// </summary>
        DBInfo dbinfo;
        /// <summary>
        /// Kept only so Refresh can pass the same user back into SetFieldOperationFertilizer.
        /// </summary>
        ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// Null until setup. While it is null, the Rate and RateUnit setters still update the
        /// display but skip saving.
        /// </summary>
        public FieldOperationFertilizer? FieldOperationFertilizer { get; set; }

        public override Type WPFViewType()
        {
            return typeof(FieldOperationFertilizer_Editor_View);
        }

        /// <summary>
        /// Reports the work-order fertilizer key copied from the entity during setup. Before setup
        /// it is Guid.Empty.
        /// </summary>
        public override Guid ID
        {
            get { return FieldWorkOrderFertilizerID; }
        }

        public Guid FieldWorkOrderFertilizerID = Guid.Empty;

        private string fertilizerName = "";
        public string FertilizerName
        {
            get => fertilizerName;
            set
            {
                fertilizerName = value;
                RaisePropertyChanged("FertilizerName");
            }
        }

        private string rate = "";
        /// <summary>
        /// The typed text is always kept and announced, even when it is not a number. Only text
        /// that double.TryParse accepts (current culture) and that differs from the stored value
        /// reaches the entity. For example, "12.5" over a stored 10 sets 12.5 and saves; "12.50"
        /// over 12.5 parses equal and saves nothing; "abc" is shown but never saved.
        /// </summary>
        public string Rate
        {
            get => rate;
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
                if (FieldOperationFertilizer is not null)
                {
                    var parsed = 0.0;
                    if (double.TryParse(rate, out parsed))
                        if (FieldOperationFertilizer.Rate != parsed)
                        {
                            // Each accepted value triggers its own Save; there is no batching with
                            // other edits.
                            FieldOperationFertilizer.Rate = parsed;
                            FieldOperationFertilizer.Save();
                        }
                }
            }
        }

        /// <summary>
        /// Choices for the rate unit combo box, cleared and rebuilt by LoadRateUnits on every
        /// setup.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();

        private string rateUnit = "";
        /// <summary>
        /// Compared as exact strings, so any different text, including an empty one or a change
        /// only in letter case, is written to the entity and saved.
        /// </summary>
        public string RateUnit
        {
            get => rateUnit;
            set
            {
                rateUnit = value;
                RaisePropertyChanged("RateUnit");
                if (FieldOperationFertilizer is not null)
                    if (FieldOperationFertilizer.RateUnit != rateUnit)
                    {
                        FieldOperationFertilizer.RateUnit = rateUnit;
                        FieldOperationFertilizer.Save();
                    }
            }
        }

        /// <summary>
        /// Fertilizer choices carry both a name and an ID, so SelectFertilizerCommand can store the
        /// ID and show the name.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fertilizers { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        public FieldOperationFertilizer_Editor_ViewModel()
        {
            SourceScreen = Guid.NewGuid();
        }

        /// <summary>
        /// Binds this editor to an entity. It must precede any command or Refresh, because those
        /// dereference FieldOperationFertilizer and App.
        /// </summary>
        public void SetFieldOperationFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationFertilizer fieldOperationFertilizer)
        {
            this.App = app;
            this.dbinfo = fieldOperationFertilizer.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            FieldOperationFertilizer = fieldOperationFertilizer;

            FieldWorkOrderFertilizerID = fieldOperationFertilizer.FieldWorkOrderFertilizerID;

            // Goes through the setter, which only notifies. The name is never written back to the
            // entity from here.
            FertilizerName = fieldOperationFertilizer.Fertilizer.FertilizerName;

            // Writes the backing field and raises the notification by hand instead of using the
            // Rate setter, so loading the stored value does not run the parse, compare and save
            // path.
            rate = fieldOperationFertilizer.Rate.ToString();
            RaisePropertyChanged("Rate");

            rateUnit = fieldOperationFertilizer.RateUnit;
            RaisePropertyChanged("RateUnit");


            // Both lists are cleared before they are refilled, so a repeated setup through Refresh
            // replaces entries instead of duplicating them.
            LoadFertilizers();
            LoadRateUnits();
        }



        private void LoadFertilizers()
        {
            ViewModelBase_Manager.ClearBindingList(Fertilizers);
            foreach (var fertilizer in CropRecordsClientDB.Common.Fertilizers(dbinfo))
            {
                var vm = new UnLinkedComboBoxTextAndIDViewModel(fertilizer.FertilizerName, fertilizer.FertilizerID);
                this.Fertilizers.Add(vm);
            }
        }

        private void LoadRateUnits()
        {
            ViewModelBase_Manager.ClearBindingList(RateUnits);

            foreach (var unit in CropRecordsClientDB.Common.FertilizerRateUnits(dbinfo))
            {
                this.RateUnits.Add(new UnLinkedComboBoxTextViewModel(unit.Unit));
            }
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents)
            {
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// The getter builds a new command each time it is read. It acts only when the argument is
        /// a text-and-ID combo item whose ID differs from the entity's FertilizerID. In that case
        /// it stores the ID, saves, and then sets FertilizerName, whose setter only updates the
        /// display. A null argument or any other item type does nothing.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF?> SelectFertilizerCommand
        {
            get
            {
                return
                new RelayCommand<ViewModelBaseWPF?>
                (
                   async (ViewModelBaseWPF? viewModelBase) =>
                   {
                       if (viewModelBase is UnLinkedComboBoxTextAndIDViewModel)
                       {
                           var vm = viewModelBase as UnLinkedComboBoxTextAndIDViewModel;
                           if (FieldOperationFertilizer.FertilizerID != vm.ID)
                           {
                               FieldOperationFertilizer.FertilizerID = vm.ID;
                               FieldOperationFertilizer.Save();
                               FertilizerName = vm.Text;
                           }
                       }
                   }
                );
            }
        }
        /// <summary>
        /// Routes the chosen item's text through the RateUnit setter, so the same compare-and-save
        /// rule applies. Picking the unit already stored saves nothing.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF?> ChooseRateUnitCommand
        {
            get
            {
                return
                new RelayCommand<ViewModelBaseWPF?>
                (
                   async (ViewModelBaseWPF? viewModelBase) =>
                   {
                       if (viewModelBase is UnLinkedComboBoxTextViewModel)
                       {
                           var vm = viewModelBase as UnLinkedComboBoxTextViewModel;
                           RateUnit = vm.Text;
                       }
                   }
                );
            }
        }
        /// <summary>
        /// Reload runs first so that setup copies freshly stored values. Setup then also refetches
        /// both lookup lists.
        /// </summary>
        public override void Refresh()
        {
            FieldOperationFertilizer.Reload();
            SetFieldOperationFertilizer(App, clientDeviceUser, FieldOperationFertilizer);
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
