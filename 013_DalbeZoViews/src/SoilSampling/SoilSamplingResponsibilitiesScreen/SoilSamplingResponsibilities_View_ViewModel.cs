/*
 * Lists each farm of a company with its active field count and farm contacts, so that a sampler
 * can be assigned to the selected farms and the list exported to CSV. SetApp stores the company
 * and season and awaits LoadData. LoadData first fetches the company contacts, the farm ids, the
 * active field ids per farm and the farm contacts from the server, then rebuilds one row view
 * model per farm. Changing Season starts the same reload without awaiting it. The assign command
 * creates a farm contact on the server where a farm lacks one, then hands it to each selected row.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using NLog;
using System.Collections.ObjectModel;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models.Login.Contact;
using RenraTec.CSV;

namespace DalbeZo.Views.SoilSampling.SoilSamplingResponsibilitiesScreen
{
    [CropRecordsPCL.SRDITransient]
    public class SoilSamplingResponsibilities_View_ViewModel : ViewModelBase
    {
        private readonly AssignedSoilSamplerDashboard_TabNavigator _assignedSoilSamplerDashboardTabNavigator;
        private readonly IServiceProvider _serviceProvider;
        private readonly MELLAREXServerConnection _serverConnection;
        private string _season = "";

        private DBInfo _dbInfo;
        private Company _company;
        private string _companyName = "";
        private List<Farm_Desktop> _farms = new List<Farm_Desktop>();
        private List<Contact> _contactsForCompany = new List<Contact>();
        private readonly FarmContactRepository_Desktop _farmContactRepo;
        private Contact _selectedContact;
        /// <summary>
        /// Rows the view has marked as selected; the assign command works through them and then
        /// empties this collection.
        /// </summary>
        private ObservableCollection<SoilSamplingResponsibilities_Row_ViewModel> _selectedSoilResponsibilityRows = new ObservableCollection<SoilSamplingResponsibilities_Row_ViewModel>();
        /// <summary>
        /// Maps a farm id to its active field ids; GetCompanyFarmData sets it from the server
        /// response, and LoadData reads it only when Farms holds at least one farm.
        /// </summary>
        public Dictionary<Guid, List<Guid>> FarmsAndFieldIds { get; set; }
        public BindingList<string> Seasons { get; set; } = new BindingList<string>();
        public ObservableCollection<SoilSamplingResponsibilities_Row_ViewModel> SoilResponsibilityRows { get; set; } = new ObservableCollection<SoilSamplingResponsibilities_Row_ViewModel>();
        public ObservableCollection<SoilSamplingResponsibilities_Row_ViewModel> SelectedSoilResponsibilityRows
        {
            get
            {
                return _selectedSoilResponsibilityRows;
            }
            set
            {
                _selectedSoilResponsibilityRows = value;
                RaisePropertyChanged(nameof(SelectedSoilResponsibilityRows));
            }
        }
        /// <summary>
        /// Maps a farm id to that farm's contacts, as returned by the farm contact repository.
        /// </summary>
        public Dictionary<Guid, List<FarmContact>> FarmContactsForCompany { get; set; } = new Dictionary<Guid, List<FarmContact>>();
        public List<Farm_Desktop> Farms
        {
            get
            {
                return _farms;
            }
            set
            {
                _farms = value;
                RaisePropertyChanged(nameof(Farms));
            }
        }
        public Contact SelectedContact
        {
            get
            {
                return _selectedContact;
            }
            set
            {
                _selectedContact = value;
                RaisePropertyChanged(nameof(SelectedContact));
            }
        }

        public List<Contact> ContactsForCompany
        {
            get { return _contactsForCompany; }
            set
            {
                _contactsForCompany = value;
                RaisePropertyChanged(nameof(ContactsForCompany));
            }
        }
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                RaisePropertyChanged(nameof(CompanyName));
            }
        }
        public string Season
        {
            get { return _season; }
            // The reload is started without awaiting, so the setter returns before the rows are
            // rebuilt while Loading marks the work in progress.
            set
            {
                _season = value;
                RaisePropertyChanged(nameof(Season));
                _ = LoadData();
            }
        }
        public override Type WPFViewType()
        {
            return typeof(SoilSamplingResponsibilities_View);
        }

        /// <summary>
        /// GetSeasons runs here, so Seasons and _season are filled before SetApp is called.
        /// </summary>
        public SoilSamplingResponsibilities_View_ViewModel(MELLAREXServerConnection serverConnection,
                                                           FarmContactRepository_Desktop farmContactRepo,
                                                           AssignedSoilSamplerDashboard_TabNavigator assignedSoilSamplerDashboardTabNavigator,
                                                           IServiceProvider serviceProvider)
        {
            _assignedSoilSamplerDashboardTabNavigator = assignedSoilSamplerDashboardTabNavigator;
            _serviceProvider = serviceProvider;
            _serverConnection = serverConnection;
            _farmContactRepo = farmContactRepo;
            GetSeasons();
        }

        /// <summary>
        /// _season is written to the field rather than through Season, so the setter's background
        /// reload does not start and LoadData runs only once, awaited here.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, Company company, string season)
        {
            App = app;
            _company = company;
            _companyName = _company.CompanyName;
            _season = season;
            _dbInfo = _company.DBInfo;
            RaisePropertyChanged(nameof(CompanyName));
            RaisePropertyChanged(nameof(Season));
            HeaderText = $"Soil Sampling Responsibilities";
            await LoadData();
        }
        
        /// <summary>
        /// Rows are rebuilt only when at least one farm was loaded; otherwise the existing rows
        /// stay as they are.
        /// </summary>
        private async Task LoadData()
        {
            Loading = true;
            await GetCompanyFarmData();
            if (_farms.Count > 0)
            {
                ViewModelBase_Manager.ClearObservableCollection(this.SoilResponsibilityRows);
                foreach (var farm in _farms)
                {
                    SoilSamplingResponsibilities_Row_ViewModel RowVM = _serviceProvider.GetRequiredService<SoilSamplingResponsibilities_Row_ViewModel>();

                    // A farm missing from either map gets a field count of 0 and an empty contact
                    // list rather than failing the lookup.
                    int FieldCount = FarmsAndFieldIds.TryGetValue(farm.FarmID, out List<Guid> fieldIdsForFarm) ? fieldIdsForFarm.Count : 0;
                    List<CropRecordsClientDB.FarmContact> contacts = FarmContactsForCompany.TryGetValue(farm.FarmID, out List<FarmContact> contactsForFarm) ? contactsForFarm : new List<FarmContact>();
                    RowVM.SetApp(_dbInfo, App, _company, _season, farm, _contactsForCompany, contacts, FieldCount);
                    this.SoilResponsibilityRows.Add(RowVM);
                }
            }

            Loading = false;
        }

        /// <summary>
        /// SetSeasonData receives _season by ref, so it can set the current season; the default
        /// season it writes back is not kept.
        /// </summary>
        private void GetSeasons()
        {
            string DefaultSeason = string.Empty;
            ViewModelHelpers.SetSeasonData(Seasons, ref _season, ref DefaultSeason);
            RaisePropertyChanged(nameof(Season));
        }

        /// <summary>
        /// Blocks on the request's Result. A null result leaves the current contact list unchanged.
        /// </summary>
        private void GetCompanyContacts()
        {
            GetCompanyContactsResultDTO getCompanyContactsResult = GetCompanyContactsRequest.GetCompanyContacts(_serverConnection, _company.CompanyID).Result;

            if (getCompanyContactsResult == null)
                return;

            _contactsForCompany = new List<Contact>();
            foreach (var c in getCompanyContactsResult.Contacts)
            {
                var testContact = new Contact(_dbInfo);
                testContact.FromDto(c);
                // Contacts with an empty id or a blank name are dropped, so no real entry can
                // share the placeholder's Guid.Empty id.
                if (testContact.ContactID != Guid.Empty && !string.IsNullOrWhiteSpace(testContact.FullName))
                    _contactsForCompany.Add(testContact);
            }
            _contactsForCompany = _contactsForCompany.OrderBy(x => x.FullName).ToList();

            Contact unassigned = new Contact(_dbInfo)
            {
                ContactID = Guid.Empty,
                FirstName = "Unassigned"
            };

            // The placeholder is inserted after sorting, so it always stays first in the list and
            // becomes the initial selection.
            _contactsForCompany.Insert(0, unassigned);

            SelectedContact = _contactsForCompany[0];
            this.ContactsForCompany = _contactsForCompany;
        }
        /// <summary>
        /// Contacts are loaded first. If the farm id request returns null or is unsuccessful,
        /// Farms, FarmsAndFieldIds and FarmContactsForCompany keep their previous values.
        /// </summary>
        private async Task GetCompanyFarmData()
        {
            GetCompanyContacts();

            var getFarmsForCompanyResult = await GetCompanyFarmIdsRequest.GetCompanyFarmIds(_serverConnection, _company.CompanyID);
            if (getFarmsForCompanyResult == null || !getFarmsForCompanyResult.Success)
                return;

            var farmIds = getFarmsForCompanyResult.FarmIds;

            List<Farm_Desktop> farmList = new List<Farm_Desktop>();
            foreach (var farmId in farmIds)
            {
                Farm_Desktop f = new Farm_Desktop(_dbInfo, farmId);
                // A farm whose FarmID comes back as Guid.Empty is left out of Farms, though the
                // later field and contact requests still send the full farmIds list.
                if (f.FarmID != Guid.Empty)
                    farmList.Add(f);
            }

            Farms = farmList.OrderBy(x => x.FarmName).ToList();

            var fieldIds = await GetFarmFieldIdsRequest.GetActiveFieldIdsForFarms(_serverConnection, farmIds);
            FarmsAndFieldIds = fieldIds.Data;

            FarmContactsForCompany = await _farmContactRepo.ServerGetAllFarmContactsForFarms(_dbInfo, farmIds);
        }
        public ICommand ExportCSVCommand => new DelegateCommand(() =>
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            DateTime runNow = DateTime.Now;
            // The file name uses the company's sync directory name when it is not empty, otherwise
            // the company name with special characters removed, followed by a yyyyMMdd_HHmmss
            // timestamp.
            string coNameSafe = _company.FileSyncDirectoryName != "" ? _company.FileSyncDirectoryName : _company.CompanyName.RemoveSpecialCharacters();
            dlg.FileName = $"SoilSamplingStatsForAllFarms_{coNameSafe}_{runNow:yyyyMMdd_HHmmss}.csv";
            // ShowDialog returns a nullable bool, and the export runs only when it is true.
            if (dlg.ShowDialog() == true)
            {
                Export(dlg.FileName);
            }
        });

        /// <summary>
        /// Does nothing without a selected contact. Rows are handled one at a time, because each
        /// server call is awaited before the next row starts.
        /// </summary>
        public ICommand AssignSelectedSamplerCommand => new DelegateCommand(async () =>
        {
            if (SelectedContact == null)
                return;
            foreach (var item in this.SelectedSoilResponsibilityRows)
            {
                if (item.IsSelected == true)
                {
                    item.Loading = true;
                    // Reuses the farm's existing contact link for the chosen contact; only when
                    // none exists is a new one created on the server.
                    FarmContact farmContactsForRow = item.FarmContacts.FirstOrDefault(x => x.ContactID == SelectedContact.ContactID);
                    if (farmContactsForRow == null)
                    {
                        // Create one
                        farmContactsForRow = await _farmContactRepo.ServerCreateFarmContact(_dbInfo, item.Farm.FarmID, SelectedContact.ContactID);
                    }
                    item.SetSelectedSampler(SelectedContact, farmContactsForRow.FarmContactID);
                    item.Loading = false;
                    // Each row is deselected once assigned, and the selected collection is cleared
                    // after the loop.
                    item.IsSelected = false;
                }
            }
            ViewModelBase_Manager.ClearObservableCollection(this.SelectedSoilResponsibilityRows);
        });

        /// <summary>
        /// The eight headings fix the column order; each row's values come from its ToCsvExport, in
        /// the order of SoilResponsibilityRows.
        /// </summary>
        public void Export(string filePath)
        {
            var csvExport = new CRCSV();
            var headings = new List<string>();
            headings.Add("Farm");
            headings.Add("Town");
            headings.Add("Province");
            headings.Add("Country");
            headings.Add("Consultant 1");
            headings.Add("Fields Total");
            headings.Add("Assigned Sampler");
            headings.Add("Notes");
            csvExport.AddHeadings(headings);
            foreach (var row in this.SoilResponsibilityRows)
            {
                csvExport.AddRow(row.ToCsvExport());
            }
            csvExport.Save(filePath);
        }

        /// <summary>
        /// Opens the assigned sampler dashboard in this view's tabbed view for the current company
        /// and season.
        /// </summary>
        public ICommand AssignedSamplerDashboardCommand => new DelegateCommand(async () =>
        {
            await _assignedSoilSamplerDashboardTabNavigator.DisplayAssignedSoilSamplerDashboard(this.TabbedView,
                                                                                               _company,
                                                                                               _season);

        });
        /// <summary>
        /// The rows are cleared before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearObservableCollection(this.SoilResponsibilityRows);
            base.Dispose();
        }
    }
}
