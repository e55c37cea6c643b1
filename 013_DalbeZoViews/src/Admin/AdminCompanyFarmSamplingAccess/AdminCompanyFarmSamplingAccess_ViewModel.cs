/*
 * For one company, loads its affiliates, their farms and the farm sampling access records, and
 * shows one row per affiliate with this company as the sampling company. SetApp stores the company
 * and starts LoadData, which fetches everything in one server call and builds the rows.
 * SaveCompanyFarmSamplingAccess asks every row for its changed or new records, sends each to the
 * server, and reloads the rows when anything was sent. Loading is set while either operation runs.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.Admin.AdminCompanyFarmSamplingAccess
{
    [SRDITransient]
    public class AdminCompanyFarmSamplingAccess_ViewModel : ViewModelBase
    {
        private MELLAREXServerConnection _serverConnection;
        public ObservableCollection<AdminCompanyFarmSamplingAccess_Row_ViewModel> CompanySamplingAccessRows { get; set; } = new ObservableCollection<AdminCompanyFarmSamplingAccess_Row_ViewModel>();
        private ObservableCollection<CompanyFarmSamplingAccessDto> _companyFarmSamplingAccessList;
        private Guid _companyID;
        private ObservableCollection<CompanyFarmSamplingAccessDto> CompanyFarmSamplingAccessList
        {
            get => _companyFarmSamplingAccessList;
            set
            {
                _companyFarmSamplingAccessList = value;
                RaisePropertyChanged("CompanyFarmSamplingAccessList");
            }
        }
        private string _companyName = "";
        public Dictionary<Guid, string> CompanyAffiliates
        {
            get => _companyAffiliates;
            set
            {
                _companyAffiliates = value;
                RaisePropertyChanged("CompanyAffiliates");
            }
        }
        public Dictionary<Guid, List<FarmDto>> AffiliateFarms
        {
            get => _affiliateFarms;
            set
            {
                _affiliateFarms = value;
                RaisePropertyChanged("AffiliateFarms");
            }
        }
        private Dictionary<Guid, string> _companyAffiliates = new Dictionary<Guid, string>();
        private Dictionary<Guid, List<FarmDto>> _affiliateFarms = new Dictionary<Guid, List<FarmDto>>();
        public string CompanyName
        {
            get => _companyName;
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        public AdminCompanyFarmSamplingAccess_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }
        public void SetApp(CropRecordsApp app, Guid companyId, string companyName)
        {
            App = app;
            _companyID = companyId;
            CompanyName = companyName;

            // LoadData is started without being awaited, so SetApp returns before the request
            // completes and before any rows exist.
            LoadData();
        }

        private async Task LoadData()
        {
            Loading = true;
            var response = await GetCompanyAffiliatesSamplingAccessAndFarmsRequest.GetCompanyAffiliatesSamplingAccessAndFarms(_serverConnection, _companyID);
            
            // set farm sampling access list
            CompanyFarmSamplingAccessList = new ObservableCollection<CompanyFarmSamplingAccessDto>(response.FarmsSamplingAccess);
            
            // set company affiliates
            CompanyAffiliates = response.CompanyAffiliates.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

            // An affiliate with no entry in this dictionary gets no row in the loop below.
            AffiliateFarms = response.AffiliateFarms;

            // create company sampling access row for each affiliate
            foreach (var kvp in _companyAffiliates)
            {
                if (_affiliateFarms.TryGetValue(kvp.Key, out var farms))
                {
                    // Only records owned by this affiliate go to the row. Among them, the row
                    // counts the active ones whose sampling company is this company.
                    var activeCompanySamplingAccess = CompanyFarmSamplingAccessList
                        .Where(x => x.OwnedByCompanyID == kvp.Key)
                        .ToList();

                    var rowVM = new AdminCompanyFarmSamplingAccess_Row_ViewModel(App, kvp.Value, farms);
                    // SetApp must run after the constructor, because it builds the farm status
                    // list from the farms the constructor stored.
                    rowVM.SetApp(activeCompanySamplingAccess, _companyID);

                    CompanySamplingAccessRows.Add(rowVM);
                }
            }
            Loading = false;
        }

        public async Task SaveCompanyFarmSamplingAccess()
        {
            if (CompanySamplingAccessRows == null)
            {
                return;
            }

            Loading = true;

            var farmAccessesToSave = new List<CompanyFarmSamplingAccessDto>();

            // Each row returns only the records it changed or created, so an untouched screen
            // yields an empty list.
            foreach (var affiliate in CompanySamplingAccessRows)
                farmAccessesToSave.AddRange(affiliate.SaveCompanySampleAccess());

            // save
            var tasks = new List<Task>();
            // All saves are started before any is awaited, so they run concurrently; Task.WhenAll
            // below waits for all of them.
            foreach (var farmAccess in farmAccessesToSave)
                tasks.Add(SaveSamplingAccess(farmAccess));

            // When nothing changed, no request is sent and the current rows are kept.
            if(tasks.Count > 0)
            {
                await Task.WhenAll(tasks);

                // LoadData adds rows without clearing them, so the old rows are cleared first;
                // otherwise every affiliate would appear twice after a save. The reload also
                // replaces the records changed in place with freshly loaded ones.
                ViewModelBase_Manager.ClearObservableCollection(CompanySamplingAccessRows);
                await LoadData();
            }
            Loading = false;

        }

        private async Task SaveSamplingAccess(CompanyFarmSamplingAccessDto dto)
        {
            // For a new record the ID is whatever the DTO was created with, because
            // SaveCompanySampleAccess does not set it.
            await CompanyFarmSamplingAccessSetRequest.CompanyFarmSamplingAccessSet(
                _serverConnection,
                dto.CompanyFarmSamplingAccessID,
                dto.SamplingCompanyID,
                dto.OwnedByCompanyID,
                dto.FarmID,
                dto.Active);
        }


    }




}
