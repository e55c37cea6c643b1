/*
 * Drives the air drill template editor. It loads all templates into a list of row view models,
 * keeps a list of drill type choices and manages the packers popup. SetApp must be called first,
 * since LoadData and GetAirDrillTypes use App. After loading, notifications from
 * App.crNotificationSource keep the list current: a created template adds a row, and an obsolete
 * or destroyed one removes its row. Editing a row's packers passes that row to a shared
 * AirDrillTemplates_Packers_ViewModel and shows the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    [SRDITransient]
    public class AirDrillTemplatesEditor_ViewModel : ViewModelBase
    {
        #region Initialize;
        public AirDrillTemplatesEditor_ViewModel(CRDataContext dataContext)
        {
            // gnz supplies UserDBInfo for loading and creating templates, while the drill type and
            // row code use App.NavigationState.dbinfo.
            gnz = dataContext;
            this.AirDrillItemLists = new BindingList<AirDrillTemplatesEditor_Row_ViewModel>();
            this.DrillTypesList = new BindingList<AirDrillTemplatesEditor_AirDrillType_ViewModel>();
            // A single packers view model is created here and reused for every row;
            // EditPackersAction reloads it for the chosen row.
            packersViewModel = new AirDrillTemplates_Packers_ViewModel();
        }
        private CRDataContext gnz;
        public override Type WPFViewType()
        {
            return typeof(AirDrillTemplatesEditor_View);
        }
        public BindingList<AirDrillTemplatesEditor_Row_ViewModel> AirDrillItemLists { get; set; }
        public BindingList<AirDrillTemplatesEditor_AirDrillType_ViewModel> DrillTypesList { get; set; }
        // Members
        public void SetApp(CropRecordsApp app)
        {
            // App is set before LoadData because GetAirDrillTypes and each row read
            // App.NavigationState.
            this.App = app;
            LoadData();
            this.HeaderText = "Air Drills";
        }
        /// <summary>
        /// Rebuilds both lists from the database. The add dialog calls this after saving, so rows
        /// are recreated rather than patched.
        /// </summary>
        public void LoadData()
        {
            // Remove from the binding list
            this.AirDrillItemLists.Clear();
            AirDrillTemplate airdrill = new AirDrillTemplate(gnz.UserDBInfo);
            List<AirDrillTemplate> airdrilllist = AirDrillTemplate_Manager.AirDrillTemplates(gnz.UserDBInfo, false);
            // Sort relies on AirDrillTemplate's own ordering, and rows are added in that order.
            airdrilllist.Sort();
            foreach (AirDrillTemplate airdrilltemplate in airdrilllist)
            {
                AirDrillTemplatesEditor_Row_ViewModel f = new AirDrillTemplatesEditor_Row_ViewModel();
                f.SetAirDrillTemplate(airdrilltemplate, this.App);
                this.AirDrillItemLists.Add(f);
            }
            // Get the list of AirDrillTypes.  
            this.GetAirDrillTypes();
        }

        private void GetAirDrillTypes()
        {
            // The drill type list is cleared and refilled every time LoadData runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AirDrillTemplatesEditor_AirDrillType_ViewModel>(this.DrillTypesList);
            DBInfo DBinfo = this.App.NavigationState.dbinfo;
            AirDrillType airdrilltype = new AirDrillType(DBinfo);
            List<AirDrillType> list = AirDrillType_Manager.AirDrillTypes(DBinfo, false);
            foreach (AirDrillType airDrillType in list)
            {
                AirDrillTemplatesEditor_AirDrillType_ViewModel f = new AirDrillTemplatesEditor_AirDrillType_ViewModel();
                f.SetAirDrillType(airDrillType, App);
                this.DrillTypesList.Add(f);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// A sort algorithm
        /// </summary>
        /// <param name="sortList"></param>
        public void SortData(BindingList<AirDrillTemplatesEditor_Row_ViewModel> sortList)
        {
            // The existing rows keep their templates and are only reordered. The new list is
            // announced so the view picks it up.
            List<AirDrillTemplatesEditor_Row_ViewModel> sortedlist = sortList.OrderBy(x => x.Manufacturer).ThenBy(x => x.Model)
                      .ToList();
            // Example: rows with manufacturer and model B/2, A/9, A/1 come out as A/1, A/9, B/2.
            this.AirDrillItemLists = new BindingList<AirDrillTemplatesEditor_Row_ViewModel>(sortedlist);
            RaisePropertyChanged("AirDrillItemLists");
        }
        #endregion
        #region MouseDown action
        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand));
            }
        }
        void AddButtonCommand()
        {
            // Only creates and saves a blank template; this method adds no row itself. A row
            // appears if a Create notification for the template reaches On_AirDrillTemplate_Event.
            AirDrillTemplate airdrilltemplate = new AirDrillTemplate(gnz.UserDBInfo);
            airdrilltemplate.Save();
        }
        #endregion
        #region Event Handling
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check keeps the handler from being registered twice.
            if (!SubscribedToEvents)
            {
                // WeakEventManager holds the handler weakly, so the notification source does not
                // keep this view model alive.
                WeakEventManager<CREventSource, AirDrillTemplate_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillTemplate_Event", On_AirDrillTemplate_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handler only if it was added.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirDrillTemplate_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillTemplate_Event", On_AirDrillTemplate_Event);
            }
            base.UnsubscribeEvents();
        }
      
        public void On_AirDrillTemplate_Event(object Source, AirDrillTemplate_EventArgs args)
        {
            // Each notification reloads the template by id from the database instead of relying on
            // the event data.
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                AirDrillTemplate airdrilltemplate = new AirDrillTemplate(gnz.UserDBInfo, args.AirDrillTemplateID);
                if (!airdrilltemplate.Obsolete)
                {
                    AirDrillTemplatesEditor_Row_ViewModel f = new AirDrillTemplatesEditor_Row_ViewModel();
                    f.SetAirDrillTemplate(airdrilltemplate, App);
                    // New rows are appended at the end, not placed in sorted order.
                    this.AirDrillItemLists.Add(f);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                AirDrillTemplate airdrilltemplate = new AirDrillTemplate(gnz.UserDBInfo, args.AirDrillTemplateID);
                // Only updates that mark a template obsolete change the list; other updates leave
                // existing rows as they are, since rows save their own edits.
                if (airdrilltemplate.Obsolete)
                {
                    // Removes the value from the list.    
                    this.RemoveAirDrillTemplateFromList(args.AirDrillTemplateID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                this.RemoveAirDrillTemplateFromList(args.AirDrillTemplateID);
            }
        }

        private void RemoveAirDrillTemplateFromList(Guid airDrillTemplateID)
        {
            // Matches are collected first and removed afterwards, because removing from
            // AirDrillItemLists inside the foreach would break the enumeration. Every row with the
            // id is removed, so duplicates go too.
            List<AirDrillTemplatesEditor_Row_ViewModel> removelist = new List<AirDrillTemplatesEditor_Row_ViewModel>();
            foreach (AirDrillTemplatesEditor_Row_ViewModel airdrilltemvm in this.AirDrillItemLists)
            {
                if (airdrilltemvm.AirDrillTemplateID == airDrillTemplateID)
                {
                    removelist.Add(airdrilltemvm);
                }
            }
            foreach(AirDrillTemplatesEditor_Row_ViewModel removeitem in removelist)
            {
                this.AirDrillItemLists.Remove(removeitem);
            }
        }

        #endregion


        #region PackersPopup
        #region Popup MouseDown
        // Member
        AirDrillTemplates_Packers_ViewModel packersViewModel;
        // Properies
        public AirDrillTemplates_Packers_ViewModel PackersViewModel
        {
            get
            {
                return packersViewModel;
            }
            set
            {
                packersViewModel = value;
            }
        }

        // Actions
        public RelayCommand<AirDrillTemplatesEditor_Row_ViewModel> EditPackersCommand
        {
            get
            {
                return editPackersCommand ?? (editPackersCommand = new RelayCommand<AirDrillTemplatesEditor_Row_ViewModel>(EditPackersAction));
            }
        }
        private RelayCommand<AirDrillTemplatesEditor_Row_ViewModel> editPackersCommand;
        /// <summary>
        /// Loads the packer choices for this row before the popup is shown, so it opens with the
        /// row's current selections.
        /// </summary>
        public async Task EditPackersAction(AirDrillTemplatesEditor_Row_ViewModel row)
        {
            PackersViewModel.SetTemplate(this.App, row);
            this.ShowPackersPopup = true;
        }
        #endregion
        #region Show PopUp
        private bool showPackersPopup = false;
        public bool ShowPackersPopup
        {
            get
            {
                return showPackersPopup;
            }
            set
            {
                showPackersPopup = value;
                RaisePropertyChanged("ShowPackersPopup");
            }
        }
        #endregion
        #region Hide EditLocPopupCommand
        // Hide Popup MouseDown
        private ICommand hidePackersPopupCommand;
        public ICommand HidePackersPopupCommand
        {
            get
            {
                return hidePackersPopupCommand ?? (hidePackersPopupCommand = new DelegateCommand(HidePackersPopupAction));
            }
        }
        void HidePackersPopupAction()
        {
            // Only hides the popup; packer changes were already saved as each checkbox changed.
            this.ShowPackersPopup = false;
        }
        #endregion
        #endregion
        public override void Dispose()
        {
            // Both lists are cleared through ViewModelBase_Manager before the base disposal runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AirDrillTemplatesEditor_Row_ViewModel>(this.AirDrillItemLists);
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<AirDrillTemplatesEditor_AirDrillType_ViewModel>(this.DrillTypesList);
            base.Dispose();
        }
    }
}
