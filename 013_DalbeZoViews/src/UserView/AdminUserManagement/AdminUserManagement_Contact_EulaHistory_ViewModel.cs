/*
 * Backs a tab listing a contact's EULA history. SetApp records the IDs, sets the header and hands
 * the injected pager its filters, after which LoadDataAsync or the refresh command ask the pager
 * to load entries. The pager is exposed only once SetApp has run with a non-empty contact ID, so
 * every load before that does nothing.
 */
using DalbeZo.Views.Admin;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement
{

    [SRDITransient]
    public class AdminUserManagement_Contact_EulaHistory_ViewModel : ViewModelBase
    {
        private readonly ILogger<AdminUserManagement_Contact_EulaHistory_ViewModel> logger;
        /// <summary>
        /// The injected pager is kept here, and the public property below stays null until SetApp
        /// copies it across.
        /// </summary>
        private readonly UserEulaHistoryPager _userEulaHistoryPager;        

        public AdminUserManagement_Contact_EulaHistory_ViewModel(ILogger<AdminUserManagement_Contact_EulaHistory_ViewModel> logger,
            UserEulaHistoryPager userEulaHistoryPager)
        {
            this.logger = logger;
            this._userEulaHistoryPager = userEulaHistoryPager;
            _userID = Guid.Empty;
            _ContactID = Guid.Empty;
            _companyName = "";
            _userName = "";
        }

        public override Type WPFViewType()
        {
            return typeof(AdminUserManagement_Contact_EulaHistory_View);
        }

        public UserEulaHistoryPager UserEulaHistoryPager { get; set; }

        Guid _userID;
        Guid _ContactID;
        string _companyName;
        string _userName;

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                RaisePropertyChanged(nameof(CompanyName));
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                RaisePropertyChanged(nameof(UserName));
            }
        }


        public void SetApp(CropRecordsApp app, Guid contactID, Guid userID, string userName, string companyName)
        {
            this.App = app;
            _ContactID = contactID;
            _userID = userID;
            // With an empty contact ID the IDs are still stored, but no header, names or pager
            // filters are set.
            if (contactID == Guid.Empty)
            {
                return;
            }

            UserName = userName;
            CompanyName = companyName;

            HeaderText = "Eula History: " + userName;

            this.UserEulaHistoryPager = _userEulaHistoryPager;
            // The first filter is passed as an empty Guid, and the user and contact IDs select
            // whose history is listed.
            UserEulaHistoryPager.SetFilters(Guid.Empty, userID, contactID);
        }

        ICommand _refreshUserEulaHistoryListCommand;
        public ICommand RefreshUserEulaHistoryListCommand
        {
            get
            {
                // Created once and cached, so bindings always get the same command instance.
                return _refreshUserEulaHistoryListCommand ??= new AsyncCommand(async () => { 
                    await RefreshUserEulaHistoryList(); 
                });
            }
        }

        private async Task RefreshUserEulaHistoryList()
        {  
            // Resets the pager before loading, unlike LoadDataAsync, which loads without a reset.
            UserEulaHistoryPager?.Reset();
            await PopulateUserEulaHistoryList();
        }

        private async Task PopulateUserEulaHistoryList()
        {            
            try
            {
                await UserEulaHistoryPager?.LoadMoreHistoriesCommand?.ExecuteAsync(null);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and then the debugger is asked to break.
                logger.LogError(ex.Message);                
                System.Diagnostics.Debugger.Break();
            }
        }

        public async Task LoadDataAsync()
        {            
            await PopulateUserEulaHistoryList();
        }
    }
}
