/*
 * Backs the blend editor. SetFieldOperationBlend binds it to one field-operation blend record,
 * copies the record's blend name, rate and rate unit into bindable strings, and fills the blend
 * and rate-unit pick lists. Edits write straight through to the record: changing Rate or RateUnit,
 * or picking a blend with SelectBlendCommand, updates the record and calls Save at once when the
 * value differs, so there is no separate save step. Refresh reloads the record and repeats the
 * whole setup. SetFieldOperationBlend must run before the commands are used.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    public class FieldOperationBlend_Editor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Taken from the record in SetFieldOperationBlend and used to look up the rate-unit
        /// choices.
        /// </summary>
        DBInfo dbinfo;
        ClientDeviceUser clientDeviceUser;
        Farm_Desktop farm;
        public FieldOperationBlend FieldOperationBlend { get; set; }
        /// <summary>
        /// Guid.Empty until SetFieldOperationBlend runs; ID reports this value.
        /// </summary>
        public Guid FieldOperationBlendID = Guid.Empty;
        string blendName = "";
        string rate = "";
        string rateUnit = "";
        public override System.Guid ID
        {
            get
            {
                return this.FieldOperationBlendID;
            }
        }
        public override Type WPFViewType()
        {
            return typeof(FieldOperationBlend_Editor_View);
        }
        public string BlendName
        {
            get
            {
                return blendName;
            }
            set
            {
                blendName = value;
                RaisePropertyChanged("BlendName");
            }
        }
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

                // The text is kept and shown even when it does not parse; only a parsable,
                // different value reaches the record. Example: "2.5" on a record holding 2 saves
                // 2.5, while "2.5x" or "2" saves nothing.
                if (FieldOperationBlend != null)
                {
                    double newRate = 0;

                    if (double.TryParse(rate, out newRate))
                    {
                        if (FieldOperationBlend.Rate != newRate)
                        {
                            FieldOperationBlend.Rate = newRate;
                            FieldOperationBlend.Save();
                        }
                    }
                }
            }
        }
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
                // The comparison is on the exact string, so re-choosing the current unit triggers
                // no save.
                if (FieldOperationBlend != null && FieldOperationBlend.RateUnit != rateUnit)
                {
                    FieldOperationBlend.RateUnit = rateUnit;
                    FieldOperationBlend.Save();
                }
            }
        }
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Blends { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        public FieldOperationBlend_Editor_ViewModel()
        {
            this.SourceScreen = Guid.NewGuid();
        }
        /// <summary>
        /// Loads the record into the editor. Refresh calls it again after a reload, so it runs
        /// repeatedly, and the list loaders clear before filling to allow for that.
        /// </summary>
        public void SetFieldOperationBlend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperationBlend fieldOperationBlend,Farm_Desktop farm)
        {
            this.App = app;

            this.dbinfo = fieldOperationBlend.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            this.FieldOperationBlend = fieldOperationBlend;
            this.FieldOperationBlendID = fieldOperationBlend.FieldWorkOrderBlendID;
            this.farm = farm;

            this.BlendName = fieldOperationBlend.Blend.Description;
            // Rate and RateUnit are written to their backing fields and announced by hand so that
            // loading does not pass through the setters, which would save the record.
            this.rate = fieldOperationBlend.Rate.ToString();
            RaisePropertyChanged("Rate");
            this.rateUnit = fieldOperationBlend.RateUnit;
            RaisePropertyChanged("RateUnit");
            
            LoadBlends();
            LoadRateUnits();
        }

        private void LoadBlends()
        {
            // Clearing first keeps repeated calls from duplicating entries; each entry pairs a
            // blend description with its BlendID.
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(Blends);
            foreach(Blend b in Farm_Manager.Blends(farm))
            {
                UnLinkedComboBoxTextAndIDViewModel uni = new UnLinkedComboBoxTextAndIDViewModel(b.Description,b.BlendID);
                Blends.Add(uni); 
            }
        }

        private void LoadRateUnits()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextViewModel>(RateUnits);
            // Each unit's text becomes one entry, and the chosen text is what
            // ChooseRateUnitCommand stores as RateUnit.
            foreach (FertilizerRateUnit unit in Common.FertilizerRateUnits(dbinfo))
            {
                RateUnits.Add(new UnLinkedComboBoxTextViewModel(unit.Unit));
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
        public RelayCommand<ViewModelBaseWPF> SelectBlendCommand
        {
            get
            {
                // A new command object is built on every read of the property. Only a text-and-ID
                // entry is acted on. Nothing happens when the chosen blend is already the record's
                // blend, and the name shown is updated after the save.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextAndIDViewModel)
                    {
                        UnLinkedComboBoxTextAndIDViewModel vmb = viewModelBase as UnLinkedComboBoxTextAndIDViewModel;

                        if (FieldOperationBlend.BlendID != vmb.ID)
                        {
                            FieldOperationBlend.BlendID = vmb.ID;
                            FieldOperationBlend.Save();
                            BlendName = vmb.Text;
                        }
                    }
                });
            }
        }
        public RelayCommand<ViewModelBaseWPF> ChooseRateUnitCommand
        {
            get
            {
                // Goes through the RateUnit setter so the same compare-and-save rule applies.
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel viewLink = viewModelBase as UnLinkedComboBoxTextViewModel;

                        this.RateUnit = viewLink.Text;
                    }
                });
            }
        }

        public override void Refresh()
        {
            // Reload pulls the stored state back into the same object before it is shown again.
            FieldOperationBlend.Reload();
            
            SetFieldOperationBlend(App, clientDeviceUser, FieldOperationBlend,farm);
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
