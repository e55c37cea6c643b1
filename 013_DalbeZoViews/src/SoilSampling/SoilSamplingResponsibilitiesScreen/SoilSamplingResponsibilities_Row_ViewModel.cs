/*
 * Holds one farm's row on the soil sampling responsibilities screen: farm location, field count,
 * consultant names, the assigned sampler and a note. SetApp fills the row from values the caller
 * passes in and from a server lookup of consultants. It then loads or builds the note and the soil
 * sampling responsibility record for the company, farm and season, and only after that resolves
 * the selected sampler from the responsibility. Changing Notes saves the note at once,
 * SetSelectedSampler(Contact, Guid) saves the responsibility, and ToCsvExport flattens the row
 * into export columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL;
using static CropRecordsPCL.SwatConstants;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;


namespace DalbeZo.Views.SoilSampling.SoilSamplingResponsibilitiesScreen
{
    [SRDITransient]
    public class SoilSamplingResponsibilities_Row_ViewModel : ViewModelBase
    {
        private MELLAREXServerConnection ServerConnection => _serverConnection;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly FarmContactRepository_Desktop _farmContactRepository;
        private readonly CompanyFarmResponsibility_Manager _companyFarmResponsibilityManager;

        private DBInfo _dbInfo;
        
        private Farm_Desktop _farm;
        public Farm_Desktop Farm
        {
            get => _farm;
            set
            {
                _farm = value;
                RaisePropertyChanged("Farm");
            }
        }

        /// <summary>
        /// The company, season and farm captured by SetApp are the keys for both the note lookup
        /// and the responsibility lookup.
        /// </summary>
        private Company _company;
        private Contact _selectedSampler;

        private bool _isSelected = false;
        /// <summary>
        /// Toggled by the view's row click handler to mark this row as part of the multi-row
        /// selection.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;

                RaisePropertyChanged("IsSelected");
            }
        }

        public override Type WPFViewType()
        {
            return typeof(SoilSamplingResponsibilities_View);
        }

        /// <summary>
        /// Text fields and contact lists start empty rather than null, so bound cells and
        /// ToCsvExport have values before SetApp runs.
        /// </summary>
        public SoilSamplingResponsibilities_Row_ViewModel(MELLAREXServerConnection serverConnection, 
            FarmContactRepository_Desktop farmContactRepo, CompanyFarmResponsibility_Manager companyFarmResponsibilityManager)
        {
            _serverConnection = serverConnection;
            _farmContactRepository = farmContactRepo;
            _companyFarmResponsibilityManager = companyFarmResponsibilityManager;

            _farmName = "";
            _province = "";
            _city = "";
            _country = "";
            _season = "";

            _consultantContacts = new List<string>();
            _companyContacts = new List<Contact>();
        }
        
        private List<FarmContact> _farmContacts;
        public List<FarmContact> FarmContacts
        {
            get => _farmContacts;
            set
            {
                _farmContacts = value;
                RaisePropertyChanged("FarmContacts");
            }
        }

        // Farm
        private string _farmName;
        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string _province;
        public string Province
        {
            get => _province;
            set
            {
                _province = value;
                RaisePropertyChanged("Province");
            }
        }

        private string _city;
        public string City
        {
            get => _city;
            set
            {
                _city = value;
                RaisePropertyChanged("City");
            }
        }

        private string _country;
        public string Country
        {
            get => _country;
            set
            {
                _country = value;
                RaisePropertyChanged("Country");
            }
        }

        
        private int _fieldsTotal;
        public int FieldsTotal
        {
            get => _fieldsTotal;
            set
            {
                _fieldsTotal = value;
                RaisePropertyChanged("FieldsTotal");
            }
        }

        // Consultant1
        private List<string> _consultantContacts;
        public List<string> ConsultantContacts
        {
            get => _consultantContacts;
            set
            {
                _consultantContacts = value;
                RaisePropertyChanged("ConsultantContacts");
            }
        }

        private List<Contact> _companyContacts;
        public List<Contact> CompanyContacts
        {
            get => _companyContacts;
            set
            {
                _companyContacts = value;
                RaisePropertyChanged("CompanyContacts");
            }
        }

        public Contact SelectedSampler
        {
            get => _selectedSampler;
            set
            {
                _selectedSampler = value;
                RaisePropertyChanged("SelectedSampler");
            }
        }

        /// <summary>
        /// The note record behind Notes, set by SetCompanyFarmResponsibilityNote. While it is null,
        /// the Notes setter only stores the text.
        /// </summary>
        private CompanyFarmResponsibilityNote _companyFarmResponsibilityNote;
        private string _notes;


        private CompanyFarmResponsibility _companyFarmResponsibility;
        public CompanyFarmResponsibility CompanyFarmResponsibility
        {
            get => _companyFarmResponsibility;
            set
            {
                _companyFarmResponsibility = value;
                RaisePropertyChanged("CompanyFarmResponsibility");
            }

        }
        
        private string _season;
        /// <summary>
        /// Every assignment writes the text through to the note record and saves it. Code that only
        /// wants to show a loaded note therefore sets _notes directly.
        /// </summary>
        public string Notes
        {
            get => _notes;
            set
            {
                _notes = value;
                if (_companyFarmResponsibilityNote != null)
                {
                    _companyFarmResponsibilityNote.Note = value;
                    _companyFarmResponsibilityNote.Save();
                }
                RaisePropertyChanged("Notes");
            }
        }

        /// <summary>
        /// Order matters here. The contact lists must be assigned before SetSelectedSampler
        /// searches them, and SetCompanyFarmResponsibilities must run before it so the sampler is
        /// read from the current responsibility. Loading is true while this runs; an exception from
        /// the consultant lookup reaches the caller before the note and responsibility are loaded.
        /// </summary>
        public async Task SetApp(DBInfo dbInfo, CropRecordsApp app, Company company, string season, Farm_Desktop farm, List<Contact> companyContacts, List<FarmContact> farmContacts, int fieldCount)
        {

            Loading = true;
            
            this.App = app;
            this._dbInfo = dbInfo;
            this._company = company;
            this._farm = farm;
            this._season = season;

            FarmName = _farm.FarmName;
            Province = _farm.Province;
            City = _farm.City;
            Country = _farm.Country;

            CompanyContacts = companyContacts;
            FarmContacts = farmContacts;
            FieldsTotal = fieldCount;
            await SetFarmConsultants();

            SetCompanyFarmResponsibilityNote();
            SetCompanyFarmResponsibilities();

            SetSelectedSampler();

            Loading = false;
        }

        /// <summary>
        /// Does nothing until SetApp has loaded a responsibility. A contact with an empty ContactID
        /// counts as unassigned and clears the responsibility's farm contact; any other contact
        /// stores the given farmContactId. Both paths stamp the current season and save.
        /// </summary>
        public void SetSelectedSampler(Contact selectedSampler, Guid farmContactId)
        {
            if (_companyFarmResponsibility is null)
                return;

            SelectedSampler = selectedSampler;
            if (selectedSampler.ContactID == Guid.Empty)
            {
                _companyFarmResponsibility.FarmContactID = Guid.Empty;
                _companyFarmResponsibility.Season = _season;
                _companyFarmResponsibility.Save();
            }
            else
            {
                _companyFarmResponsibility.FarmContactID = farmContactId;
                _companyFarmResponsibility.Season = _season;
                _companyFarmResponsibility.Save();
            }
        }

        /// <summary>
        /// Turns the server's consultant contacts for this farm into "FirstName LastName" strings,
        /// one per consultant. An empty result becomes the single entry "Unassigned", and a null
        /// result throws.
        /// </summary>
        private async Task SetFarmConsultants()
        {
            var farmConsultant1s = await _farmContactRepository.ServerGetFarmConsultant1Contacts(_dbInfo, _farm.FarmID);

            if (farmConsultant1s == null)
                throw new Exception("Failed to retrieve farm consultant contacts.");

            if (farmConsultant1s.Count > 0)
            {
                List<string> ccs = new();
                foreach (var farmConsultant1 in farmConsultant1s)
                {
                    ccs.Add(farmConsultant1.FirstName + " " + farmConsultant1.LastName);
                }

                ConsultantContacts = ccs;
            }
            else
            {
                ConsultantContacts = new List<string>{ "Unassigned" };
            }
            
        }

        /// <summary>
        /// An existing note is loaded by setting _notes directly and raising the change by hand,
        /// which skips the saving setter. A missing note is built for this company, farm and
        /// season, and then Notes = "" runs the setter against it, so the empty note is saved
        /// straight away.
        /// </summary>
        private void SetCompanyFarmResponsibilityNote()
        {
            if (CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(_company, _farm, _season) is 
                { } companyFarmResponsibilityNote)
            {
                _companyFarmResponsibilityNote = companyFarmResponsibilityNote;
                _notes = _companyFarmResponsibilityNote.Note;
                RaisePropertyChanged(nameof(Notes));
            }
            else
            {
                _companyFarmResponsibilityNote = new CompanyFarmResponsibilityNote(_dbInfo)
                {
                    Company = _company,
                    FarmID = _farm.FarmID,
                    Season = _season
                };
                Notes = "";
            }
        }

        /// <summary>
        /// Uses the first soil sampling responsibility found for this company, farm and season.
        /// When there is none, a new record with the soil sampling tag is built. Within this class
        /// it is saved only when SetSelectedSampler(Contact, Guid) runs.
        /// </summary>
        private void SetCompanyFarmResponsibilities()
        {
            var tag = CompanyFarmResponsibilities.SoilSampling.Tag;
            if (_companyFarmResponsibilityManager
                    .GetResponsibilities(_company, _farm, _season, tag).FirstOrDefault() 
                is { } companyFarmResponsibility)
            {
                _companyFarmResponsibility = companyFarmResponsibility;
            }
            else
            {
                _companyFarmResponsibility = new CompanyFarmResponsibility(_dbInfo)
                {
                    CompanyID = _company.CompanyID,
                    FarmID = _farm.FarmID,
                    Season = _season,
                    Responsibility = tag
                };
            }
        }

        /// <summary>
        /// Resolves the sampler in two steps: the responsibility's FarmContactID finds a
        /// FarmContact, then that contact's ContactID finds a company contact. Any miss falls back
        /// to the first company contact, which the code treats as the unassigned entry, so
        /// companyContacts must hold at least one entry.
        /// </summary>
        private void SetSelectedSampler()
        {
            // Find matching farm contact by FarmContactID
            var farmContact = _farmContacts.FirstOrDefault(x => x.FarmContactID == _companyFarmResponsibility?.FarmContactID);

            if (farmContact != null)
            {
                // Get the Contact based on ContactID
                SelectedSampler = _companyContacts.FirstOrDefault(x => x.ContactID == farmContact.ContactID)
                                  // If no contact was found, make UNASSIGNED the selected sampler
                                  ?? _companyContacts.First(); 
            }
            else
            {
                SelectedSampler = _companyContacts.First(); // If no match, make UNASSIGNED the selected sampler
            }
        }

        /// <summary>
        /// Column order is name, province, city, country, consultants, field count, sampler, notes.
        /// Consultant names are joined with single spaces, so ["A B", "C D"] becomes "A B C D". A
        /// null sampler exports as an empty string.
        /// </summary>
        public List<string> ToCsvExport()
        {
            return new List<string> {
                FarmName,
                Province,
                City,
                Country,
                string.Join(' ', _consultantContacts),
                FieldsTotal.ToString(),
                SelectedSampler?.FullName ?? "",
                Notes
            };
        }
    }
}
