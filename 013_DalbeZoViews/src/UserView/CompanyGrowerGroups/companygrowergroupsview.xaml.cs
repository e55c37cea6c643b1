/*
 * Shows and edits a company's grower groups. CompanyGrowerGroupsView_ViewModel loads the company's
 * CompanyGrowerGroup records into GrowerGroups, one row view model each, and keeps that list in
 * step with create, update and destroy notices from App.crNotificationSource. Each row edits its
 * record directly: changing the name or sync directory reloads the record and saves it when the
 * value differs, and its delete command removes the record after confirmation. SetApp must be
 * called before SubscribeEvents, because it sets App, whose notification source the subscription
 * uses, and the company that filters incoming notices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyGrowerGroups
{
    /// <summary>
    /// Interaction logic for CompanyGrowerGroupsView.xaml
    /// </summary>
    public partial class CompanyGrowerGroupsView : UserControl
    {
        public CompanyGrowerGroupsView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for CompanyGrowerGroupsView_Row.xaml
    /// </summary>
    public partial class CompanyGrowerGroupsView_Row : UserControl
    {
        public CompanyGrowerGroupsView_Row()
        {
            InitializeComponent();
        }
    }


    /// <summary>
    /// Wraps one CompanyGrowerGroup for a row of the list; the record stays referenced so the
    /// property setters and the delete command can save or delete it directly.
    /// </summary>
    public class CompanyGrowerGroupsView_Row_ViewModel : ViewModelBase
    {
        private CompanyGrowerGroup companyGrowerGroup;
        private string growerGroupName;
        private string fileSyncDirectoryName;

        /// <summary>
        /// Stays Guid.Empty until SetCompanyGrowerGroup copies the record's ID into it; the
        /// overridden ID below returns this value.
        /// </summary>
        private System.Guid companyGrowerGroupID = System.Guid.Empty;
        public override Guid ID
        {
            get
            {
                return companyGrowerGroupID;
            }
        }

        public CompanyGrowerGroupsView_Row_ViewModel()
        {
        }

        /// <summary>
        /// Copies the record's values into the backing fields rather than through the setters,
        /// because those setters would reload and possibly save the record; change notices are then
        /// raised by hand so bound controls refresh.
        /// </summary>
        public void SetCompanyGrowerGroup(CropRecordsApp app, CompanyGrowerGroup companyGrowerGroup)
        {
            App = app;
            companyGrowerGroupID = companyGrowerGroup.CompanyGrowerGroupID;
            this.companyGrowerGroup = companyGrowerGroup;
            growerGroupName = companyGrowerGroup.GrowerGroupName;
            fileSyncDirectoryName = companyGrowerGroup.FileSyncDirectoryName;

            OnPropertyChanged("GrowerGroupName");
            OnPropertyChanged("FileSyncDirectoryName");
        }


        /// <summary>
        /// Reloads the held record from storage, then reruns SetCompanyGrowerGroup with the same
        /// App so the fields and bound controls show the reloaded values.
        /// </summary>
        public override void Refresh()
        {
            if (companyGrowerGroup != null)
            {
                companyGrowerGroup.Reload();
            }
            SetCompanyGrowerGroup(App, companyGrowerGroup);
        }


        private CompanyGrowerGroup GetCompanyGrowerGroup(bool createNewIfDoesntExist)
        {
            CompanyGrowerGroup cgg = null;
            return cgg;
        }


        public String GrowerGroupName
        {
            get { return growerGroupName; }
            set
            {
                growerGroupName = value;
                OnPropertyChanged("GrowerGroupName");

                // Reloading before the comparison means the check runs against the stored value,
                // so a save happens only when the edit differs from what is in storage; typing the
                // stored name back causes no write.
                companyGrowerGroup.Reload();
                if (companyGrowerGroup.GrowerGroupName != growerGroupName)
                {
                    companyGrowerGroup.GrowerGroupName = growerGroupName;
                    companyGrowerGroup.Save();
                }
            }
        }


        public String FileSyncDirectoryName
        {
            get { return fileSyncDirectoryName; }
            set
            {
                fileSyncDirectoryName = value;
                // The sanitised value replaces what was typed before the change notice, so the
                // bound control shows the cleaned name and only that cleaned name is compared and
                // saved.
                fileSyncDirectoryName = CropRecordsPCL.Helper.FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(fileSyncDirectoryName);
                OnPropertyChanged("FileSyncDirectoryName");

                companyGrowerGroup.Reload();
                if (companyGrowerGroup.FileSyncDirectoryName != fileSyncDirectoryName)
                {
                    companyGrowerGroup.FileSyncDirectoryName = fileSyncDirectoryName;
                    companyGrowerGroup.Save();
                }
            }
        }


        private ICommand deleteCommand;

        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteAction)); }
        }

        /// <summary>
        /// OK deletes the record and Cancel does nothing. No row is removed here; removing rows
        /// from GrowerGroups happens in the Destroy branch of On_CompanyGrowerGroup_Event.
        /// </summary>
        public void DeleteAction()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this grower group?", "Confirm Delete?", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                companyGrowerGroup.Delete();
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }

    [SRDITransient]
    public class CompanyGrowerGroupsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Data context from the constructor; its UserDBInfo is used both to load records named in
        /// Create notices and to build new records in AddAction.
        /// </summary>
        private CRDataContext hpe;

        public CompanyGrowerGroupsView_ViewModel(CRDataContext dataContext)
        {
            this.hpe = dataContext;
            GrowerGroups = new BindingList<CompanyGrowerGroupsView_Row_ViewModel>();
            companyName = "";
        }

        public BindingList<CompanyGrowerGroupsView_Row_ViewModel> GrowerGroups { get; set; }

        public override Type WPFViewType()
        {
            return typeof(CompanyGrowerGroupsView);
        }

        private Company company;


        private string companyName;
        public string CompanyName
        {
            get
            {
                return companyName;
            }
        }


        /// <summary>
        /// Must run before GetGrowerGroups and SubscribeEvents can work: it stores App, which rows
        /// receive and whose crNotificationSource the subscription uses, and the company whose
        /// groups are listed and whose ID filters Create notices.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            this.App = app;
            this.company = company;
            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            HeaderText = string.Format("Grower Groups - {0}", company.CompanyName);

            GetGrowerGroups();
        }

        /// <summary>
        /// Rebuilds GrowerGroups from scratch: the old rows are cleared, then one row view model is
        /// made per group that Company_Manager returns for the company, in that order. An empty
        /// result leaves the list empty.
        /// </summary>
        private void GetGrowerGroups()
        {
            ViewModelBase_Manager.ClearBindingList(GrowerGroups);
            List<CompanyGrowerGroup> commodities = Company_Manager.CompanyGrowerGroups(company);
            foreach (CompanyGrowerGroup item in commodities)
            {
                CompanyGrowerGroupsView_Row_ViewModel vm = new CompanyGrowerGroupsView_Row_ViewModel();
                vm.SetCompanyGrowerGroup(App, item);
                GrowerGroups.Add(vm);
            }
        }


        #region Notifications
        public override void SubscribeEvents()
        {
            // The handler is added only while SubscribedToEvents is false, checked before the base
            // call, so repeated calls register no second handler once the flag is set.
            // WeakEventManager keeps only a weak reference to this view model, so the subscription
            // does not hold it alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyGrowerGroup_EventArgs>.AddHandler(App.crNotificationSource, "CompanyGrowerGroup_Event", On_CompanyGrowerGroup_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents: removal happens only while the flag says a handler is
            // registered.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CompanyGrowerGroup_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyGrowerGroup_Event", On_CompanyGrowerGroup_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Unlike the landform screen, this does not check that an inserted record exists; a notice
        /// for another company's group is ignored.
        /// </summary>
        public void On_CompanyGrowerGroup_Event(object Source, CompanyGrowerGroup_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                ViewModelBase_Manager.RefreshMatchingItems(GrowerGroups, args.CompanyGrowerGroupID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // The record is loaded by ID so its CompanyID can be compared with this screen's
                // company before any row is made.
                CompanyGrowerGroup companyGrowerGroup = new CompanyGrowerGroup(hpe.UserDBInfo, args.CompanyGrowerGroupID);
                if (companyGrowerGroup.CompanyID != company.CompanyID)
                {
                    return;
                }
                CompanyGrowerGroupsView_Row_ViewModel vm = new CompanyGrowerGroupsView_Row_ViewModel();
                vm.SetCompanyGrowerGroup(App, companyGrowerGroup);
                GrowerGroups.Add(vm);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(GrowerGroups, args.CompanyGrowerGroupID);
            }
        }

        #endregion Notifications


        #region AddButton

        private ICommand addCommand;

        public ICommand AddCommand
        {
            get { return addCommand ?? (addCommand = new DelegateCommand(AddAction)); }
        }

        /// <summary>
        /// Saves a new record with a default name but adds no row itself; rows enter GrowerGroups
        /// only through GetGrowerGroups or the Create branch of On_CompanyGrowerGroup_Event.
        /// </summary>
        public void AddAction()
        {
            CompanyGrowerGroup commodity = new CompanyGrowerGroup(hpe.UserDBInfo);
            commodity.CompanyID = company.CompanyID;
            commodity.GrowerGroupName = "New grower group";
            commodity.Save();
        }

        #endregion AddButton


        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(GrowerGroups);
            base.Dispose();
        }
    }
}
