/*
 * Fetches, for one company and season, a server summary of which soil samplers cover which fields
 * and, per farm, which fields have no sampler, and exposes both for binding. The server connection
 * and device user arrive through the constructor. SetApp stores the app, company and season, then
 * holds Loading true while it awaits CalculateSamplerStatistics. That method builds new
 * collections from the response and swaps them in through their notifying setters.
 */
using DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.Company.GetCompanySamplerStatisticsRequest;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilSampling.AssignedSoilSamplerDashboard
{
    [SRDITransient]
    public class AssignedSoilSamplerDashboard_ViewModel : ViewModelBase
    {
        //dependency injected
        MELLAREXServerConnection fam;

        /// <summary>
        /// Set by SetApp and read for its CompanyID when fetching, so SetApp must run before any
        /// statistics are calculated.
        /// </summary>
        Company _company;
        MELLAREXServerConnection _serverConnection;
        ClientDeviceUser _clientDeviceUser;
        string _companyName;
        string _season;
        BindingList<AssignedSamplerSummary> _samplerStatistics { get; set; }
        public BindingList<AssignedSamplerSummary> SamplerStatistics { get => _samplerStatistics; set { _samplerStatistics = value; RaisePropertyChanged("SamplerStatistics"); } }

        Dictionary<Guid, List<Field>> _fieldsWithNoSampler { get; set; }
        public Dictionary<Guid, List<Field>> FieldsWithNoSampler { get => _fieldsWithNoSampler; set { _fieldsWithNoSampler = value; RaisePropertyChanged("FieldsWithNoSampler"); } }

        public AssignedSoilSamplerDashboard_ViewModel(MELLAREXServerConnection serverConnection, ClientDeviceUser clientDeviceUser)
        {
            this.fam = serverConnection;
            this._clientDeviceUser = clientDeviceUser;
            _companyName = "";
            _season = "";
            _samplerStatistics = new BindingList<AssignedSamplerSummary>();
            _fieldsWithNoSampler = new Dictionary<Guid, List<Field>>();
        }
        public override Type WPFViewType()
        {
            return typeof(AssignedSoilSamplerDashboard_View);
        }
        /// <summary>
        /// CompanyName and Season have no setters, and SetApp writes their fields directly, so no
        /// change notification is raised for either.
        /// </summary>
        public string CompanyName
        {
            get => _companyName;
        }
        public string Season
        {
            get => _season;
        }


        private List<GetCompanySoilSampledByStatisticsConsultantDTO> _consultants;
        public List<GetCompanySoilSampledByStatisticsConsultantDTO> Consultants
        {
            get
            {
                return _consultants;
            }
            set
            {
                this._consultants = value;
                RaisePropertyChanged("Consultants");
            }
        }

        public async Task SetApp(CropRecordsApp app, Company company, string season)
        {
            Loading = true;
            App = app;
            _company = company;
            _companyName = _company.CompanyName;
            _season = season;

            HeaderText = "Assigned Sampler Dashboard";

            await CalculateSamplerStatistics();

            Loading = false;
        }
        async Task CalculateSamplerStatistics()
        {
            // A null response or null Data leaves both collections as they were; the two
            // notifications at the end still fire.
            var apiResults = await GetCompanyAssignedSamplerSummaryRequest.GetCompanyAssignedSamplerSummary(fam, _company.CompanyID, _season);
            if (apiResults?.Data != null)
            {

                BindingList<AssignedSamplerSummary> apiSamplerStatistics = new BindingList<AssignedSamplerSummary>();

                foreach (var apiResult in apiResults.Data.SamplerStatistics)
                {
                    // Copies the server values as they arrive. TotalFields is taken from the
                    // response, not counted from the field ids.
                    var assignedSamplerSummary = new AssignedSamplerSummary() { ContactId = apiResult.ContactId, Name = apiResult.Name, FarmContactId = apiResult.FarmContactId, Fields = apiResult.FieldIds, TotalFields = apiResult.TotalFields };
                    apiSamplerStatistics.Add(assignedSamplerSummary);
                }

                SamplerStatistics = apiSamplerStatistics;

                // Keyed by farm id. If the response repeats a farm id, the indexer keeps the last
                // list and drops the earlier one.
                Dictionary<Guid, List<Field>> fieldsWithNoSampler = new Dictionary<Guid, List<Field>>();

                foreach (var apiFieldWithNoSampler in apiResults.Data.FieldsWithNoSampler)
                {
                    List<Field> fields = new List<Field>();
                    foreach (var fieldId in apiFieldWithNoSampler.FieldIds)
                    {
                        // Each id becomes a Field built with the device user's dbinfo, one
                        // construction per id.
                        Field newField = new Field(_clientDeviceUser.dbinfo, fieldId);
                        fields.Add(newField);
                    }
                    fieldsWithNoSampler[apiFieldWithNoSampler.FarmId] = fields;
                }

                FieldsWithNoSampler = fieldsWithNoSampler;
            }
            // These repeat the notifications the setters already raised when data arrived, and
            // they are the only ones raised when it did not.
            RaisePropertyChanged("SamplerStatistics");
            RaisePropertyChanged("FieldsWithNoSampler");
        }
    }

    /// <summary>
    /// Extends SoilSampler with the count and ids of the fields assigned to that sampler, as
    /// reported by the server.
    /// </summary>
    public class AssignedSamplerSummary : SoilSampler
    {

        public int TotalFields { get; set; }
        public List<Guid> Fields { get; set; } = new List<Guid>();
    }
}
