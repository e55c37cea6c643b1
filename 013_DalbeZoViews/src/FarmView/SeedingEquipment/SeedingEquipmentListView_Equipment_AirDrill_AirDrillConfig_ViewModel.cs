/*
 * Holds the editable opener type, opener width and packer of one air drill configuration, along
 * with the choice lists for them. SetAirDrillConfig must be called first: it stores the drill,
 * configuration and database info, copies the current values into backing fields, fills the three
 * lists and hands itself to the parent air drill view model. Each property setter raises a change
 * notification and saves the configuration when the new value differs. The choose-packer command
 * goes through the Packer setter.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel : ViewModelBase
    {
        AirDrill airDrill { get; set; }
        AirDrillConfig airDrillConfig { get; set; }
        DBInfo dbinfo { get; set; }

        public BindingList<AirDrillOpenerTypeViewModel> AirDrillOpenerTypeItemLists { get; set; }
        public BindingList<AirDrillOpenerWidthViewModel> AirDrillOpenerWidthItemLists { get; set; }

        public BindingList<AirDrillPackerTypeViewModel> AirDrillPackerItemLists { get; set; }

        string openerType { get; set; }
        /// <summary>
        /// Notifies before saving. The save runs only when the text differs from the stored type.
        /// </summary>
        public string OpenerType 
        { 
            get { return openerType; }
            set 
            {
                openerType = value;
                OnPropertyChanged("OpenerType");
                if (airDrillConfig.OpenerType != openerType)
                {
                    airDrillConfig.OpenerType = openerType;
                    airDrillConfig.Save();
                }
            }
        }

        string openerWidth { get; set; }
        public string OpenerWidth 
        { 
            get { return openerWidth; }
            // Empty text is parsed as 0. Text the helper rejects is kept for display but not
            // saved. For example, "12.5" that passes the helper is parsed to 12.5 and saved if the
            // stored width differs.
            set 
            { 
                openerWidth = value;
                OnPropertyChanged("OpenerWidth");
                var ow = (openerWidth != "" ? openerWidth : "0");
                if (InputValidationHelper.IsListOfNumbers(openerWidth))
                {
                    if (airDrillConfig.OpenerWidth != Double.Parse(ow))
                    {
                        airDrillConfig.OpenerWidth = Double.Parse(ow);
                        airDrillConfig.Save();
                    }
                }
            }
        }

        string packer { get; set; }
        /// <summary>
        /// Notifies, then saves only when the name differs from the stored packer.
        /// </summary>
        public string Packer 
        { 
            get { return packer; }
            set 
            { 
                packer = value;
                OnPropertyChanged("Packer");
                if (airDrillConfig.Packer != packer)
                {
                    airDrillConfig.Packer = packer;
                    airDrillConfig.Save();
                }
            }
        }

        /// <summary>
        /// Starts with empty strings and lists so that bindings work before SetAirDrillConfig runs.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirDrill_AirDrillConfig_ViewModel()
        {
            openerType = "";
            openerWidth = "";
            packer = "";

            AirDrillOpenerTypeItemLists = new BindingList<AirDrillOpenerTypeViewModel>();
            AirDrillOpenerWidthItemLists = new BindingList<AirDrillOpenerWidthViewModel>();
            AirDrillPackerItemLists = new BindingList<AirDrillPackerTypeViewModel>();
        }

        public void SetAirDrillConfig(AirDrill airDrill, AirDrillConfig airdrillconfig, DBInfo dbinfo, SeedingEquipmentListView_Equipment_AirDrill_ViewModel parentViewModel)
        {
            #region sources
            this.airDrill = airDrill;
            this.airDrillConfig = airdrillconfig;
            this.dbinfo = dbinfo;
            #endregion


            // Backing fields are used so that loading does not trigger the setters' saves. The
            // opener width is held as text for editing.
            openerType = airdrillconfig.OpenerType;
            openerWidth = airdrillconfig.OpenerWidth.ToString();
            packer = airdrillconfig.Packer;


            this.LoadAirDrillOpenerTypeInfo();
            this.LoadAirDrillOpenerWidthInfo();
            this.LoadAirDrillPackerTypeInfo();

            // Registers this instance with the parent view model after the lists are loaded.
            parentViewModel.AirDrillconfigChildViewModel(this);
        }

        /// <summary>
        /// Rebuilds only the packer list from the drill's current template, leaving the opener
        /// lists as they are.
        /// </summary>
        public void ReloadPackerTypeInfo()
        {
            this.LoadAirDrillPackerTypeInfo();
        }

        /// <summary>
        /// Clears the list and refills it with every opener type stored in the database.
        /// </summary>
        public void LoadAirDrillOpenerTypeInfo()
        {
            AirDrillOpenerTypeItemLists.Clear();
            var altsoft = new AirDrillOpenerType(dbinfo); 

            foreach (var opener in AirDrillOpenerType_Manager.AirDrillOpenerTypes(dbinfo, false))
            {
                AirDrillOpenerTypeViewModel aoVm = new AirDrillOpenerTypeViewModel();
                aoVm.SetAirdrillOpenerTypes(opener);
                AirDrillOpenerTypeItemLists.Add(aoVm);
            }
        }

        /// <summary>
        /// Clears the list and refills it with every opener width stored in the database.
        /// </summary>
        public void LoadAirDrillOpenerWidthInfo()
        {
            AirDrillOpenerWidthItemLists.Clear();
            var altsoft = new AirDrillOpenerWidth(dbinfo);

            foreach (var width in AirDrillOpenerWidth_Manager.AirDrillOpenerWidths(dbinfo, false))
            {
                AirDrillOpenerWidthViewModel adwVm = new AirDrillOpenerWidthViewModel();
                adwVm.SetAirdrillOpenerWidths(width);
                AirDrillOpenerWidthItemLists.Add(adwVm);
            }
        }

        /// <summary>
        /// Prefers the packer names listed on the drill's template when that template exists in the
        /// database.
        /// </summary>
        public void LoadAirDrillPackerTypeInfo()
        {
            AirDrillPackerItemLists.Clear();

            var template = airDrill.AirDrillTemplate;
            if(template.ExistsInDatabase)
            {
                foreach (var pkr in template.PackerTypesList)
                {
                    AirDrillPackerTypeViewModel adpVm = new AirDrillPackerTypeViewModel();
                    adpVm.SetAirdrillPackerTypes(pkr);
                    AirDrillPackerItemLists.Add(adpVm);
                }
            }

            // Falls back to every stored packer type when the template is missing or lists none.
            if(AirDrillPackerItemLists.Count == 0)
            {
                foreach (var packer in AirDrillPackerType_Manager.AirDrillPackerTypes(dbinfo, false))
                {
                    AirDrillPackerTypeViewModel adpVm = new AirDrillPackerTypeViewModel();
                    adpVm.SetAirdrillPackerTypes(packer.PackerType);
                    AirDrillPackerItemLists.Add(adpVm);
                }
            }
        }

        #region Choose Packer

        private RelayCommand<ViewModelBaseWPF> choosePackerCommand;
        public RelayCommand<ViewModelBaseWPF> ChoosePackerCommand
        {
            get
            {
                return choosePackerCommand ?? (choosePackerCommand =
                new RelayCommand<ViewModelBaseWPF>(ChoosePackerAction));
            }

        }

        /// <summary>
        /// Assigns through the Packer setter, so the choice is announced and saved like a typed
        /// value. A null argument or another view model type is ignored.
        /// </summary>
        private async Task ChoosePackerAction(ViewModelBaseWPF vm)
        {
            if (vm != null)
            {
                if (vm is AirDrillPackerTypeViewModel)
                {
                    AirDrillPackerTypeViewModel adpVm = (AirDrillPackerTypeViewModel)vm;
                    this.Packer = adpVm.Packer;
                }
            }

        }
        #endregion

        public override void Dispose()
        {

            // Empties the three choice lists before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(AirDrillOpenerTypeItemLists);
            ViewModelBase_Manager.ClearBindingList(AirDrillOpenerWidthItemLists);
            ViewModelBase_Manager.ClearBindingList(AirDrillPackerItemLists);

            base.Dispose();
        }
    }
}
