/*
 * Backs the admin field details tab. SetApp takes a field record, fills in the displayed field
 * name, ID and land location, then fetches the field's companies from the server into a sorted
 * bindable list. Choosing a company with ChooseCompanyCommand stores it, and
 * GetQualeVexDetailsCommand then opens a QualeVex details tab for that farm, field and company.
 * Other commands copy the field ID to the clipboard or open a Sentinel imagery tab. Loading runs
 * the server call on the thread pool and applies the results on the UI context.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldDetails
{
    [SRDITransient]
    public class AdminFieldDetails_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;
        FieldSentinelImagery_TabNavigator _fieldSentinelImageryTabNavigator;
        AdminFieldQualeVexDetails_TabNavigator _adminFieldQualeVexDetailsTabNavigator;
        private Guid _farmID = Guid.Empty;
        private string _farmName = "";
        private Guid _fieldID = Guid.Empty;
        private string _fieldName = "";
        private string _fieldIDString = "";
        private string _landLocation = "";
        private FarmAdminGetFieldsResult_Field_DTO _fieldDto;
        private string _selectedCompanyName = "";
        /// <summary>
        /// Only ChooseCompanyCommand sets this. It stays null until a company is chosen, and while
        /// it is null GetQualeVexDetailsCommand does nothing.
        /// </summary>
        private AdminFieldDetails_Company_ViewModel _selectedCompany;

        /// <summary>
        /// Rows are replaced wholesale on each load and cleared on Dispose.
        /// </summary>
        public BindingList<AdminFieldDetails_Company_ViewModel> Companies
        {
            get; set;
        } = new BindingList<AdminFieldDetails_Company_ViewModel>();

        public override Type WPFViewType() => typeof(AdminFieldDetails_View);

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; RaisePropertyChanged("FieldName");  }
        }

        public string FieldIDString
        {
            get { return _fieldIDString; }
            set { _fieldIDString = value; RaisePropertyChanged("FieldIDString"); }
        }

        public string LandLocation
        {
            get { return _landLocation; }
            set { _landLocation = value; RaisePropertyChanged("LandLocation"); }
        }

        public string SelectedCompanyName
        {
            get { return _selectedCompanyName; }
            set { _selectedCompanyName = value; RaisePropertyChanged("SelectedCompanyName"); }
        }


        public AdminFieldDetails_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, FieldSentinelImagery_TabNavigator fieldSentinelImageryTabNavigator, AdminFieldQualeVexDetails_TabNavigator adminFieldQualeVexDetailsTabNavigator)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
            _fieldSentinelImageryTabNavigator = fieldSentinelImageryTabNavigator;
            _adminFieldQualeVexDetailsTabNavigator = adminFieldQualeVexDetailsTabNavigator;

            HeaderText = "Field Details";
        }

        /// <summary>
        /// Entry point after construction. The farm ID and name are kept for the navigation
        /// commands, the header switches from the constructor's text to the field name, and the
        /// company load starts. Call this on the UI thread, because the load captures the current
        /// synchronization context.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid farmID, string farmName, FarmAdminGetFieldsResult_Field_DTO fieldDto)
        {
            App = app;

            _farmID = farmID;
            _farmName = farmName;

            _fieldID = fieldDto.FieldID;
            _fieldDto = fieldDto;
            FieldName = fieldDto.FieldName;
            LandLocation = fieldDto.LandLocation;
            HeaderText = FieldName;

            FieldIDString = _fieldID.ToString();

            LoadData();
        }

        public void LoadData()
        {
            GetFieldDetails();
        }

        /// <summary>
        /// The request runs on a thread-pool task. The continuation is scheduled on the
        /// synchronization context that is current at this call, so list changes reach bound
        /// controls on the UI thread. If the request throws or returns null, the variable stays
        /// null and the existing Companies list is left as it was.
        /// </summary>
        public void GetFieldDetails()
        {
            FarmAdminGetFieldDetailsResultDTO? fieldDetailsResult = null; ;
            Task.Run(async () =>
            {
                fieldDetailsResult = await FarmAdminGetFieldDetailsRequest.FarmAdminGetFieldDetails(_srServerConnection, _fieldID);
            }).ContinueWith((t) =>
            {
                if (fieldDetailsResult != null)
                {
                    // Clearing first keeps repeated loads from duplicating rows.
                    this.Companies.ClearBindingList<AdminFieldDetails_Company_ViewModel>();
                    foreach (FarmAdminGetFieldDetailsResult_Company_DTO companyDto in fieldDetailsResult.Companies)
                    {
                        AdminFieldDetails_Company_ViewModel companyVM = new AdminFieldDetails_Company_ViewModel();
                        companyVM.SetApp(App, companyDto);
                        Companies.Add(companyVM);
                    }

                    // Sorts once after all rows are added; the rows compare by company name.
                    CropRecordsWPF.Helper.BindingListHelper.Sort(this.Companies);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// A new command object is built on every property read. Without a prior company choice it
        /// does nothing.
        /// </summary>
        public ICommand GetQualeVexDetailsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (_selectedCompany != null)
                    {
                        _adminFieldQualeVexDetailsTabNavigator.DisplayAdminFieldQualeVexDetails(TabbedView, _farmID, _fieldID, _selectedCompany.CompanyID);
                    }

                });
            }
        }


        /// <summary>
        /// Accepts the chosen row from the view. A null value or any other view model type is
        /// ignored, and the previous selection stays in place.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseCompanyCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (companyVM) =>
                {
                    if(companyVM != null && companyVM is AdminFieldDetails_Company_ViewModel)
                    {
                        AdminFieldDetails_Company_ViewModel companyViewModel = (AdminFieldDetails_Company_ViewModel)companyVM;
                        this.SelectedCompanyName = companyViewModel.CompanyName;
                        _selectedCompany = companyViewModel;
                    }
                });
            }
        }

        /// <summary>
        /// Copies the field's GUID text. Any clipboard exception is caught and dropped, so the
        /// command gives no feedback when the copy fails.
        /// </summary>
        public ICommand CopyFieldIDToClipBoardCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        System.Windows.Clipboard.SetDataObject(FieldIDString);
                    }
                    catch (Exception ee)
                    {
                    }
                });
            }
        }

        /// <summary>
        /// Opens imagery using the farm and field captured by SetApp, so it relies on SetApp having
        /// run.
        /// </summary>
        public ICommand ViewSentinelImageryCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _fieldSentinelImageryTabNavigator.DisplayFieldSentinelImageryView(TabbedView, _farmID, _farmName, _fieldID, FieldName);

                });
            }
        }

        /// <summary>
        /// Empties the company list before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            this.Companies?.ClearBindingList<AdminFieldDetails_Company_ViewModel>();

            base.Dispose();
        }
    }
}
