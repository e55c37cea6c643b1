/*
 * Builds soil sampling statistics for each sampler of a company and season. SetApp picks the data
 * source from the season. For years before 2025 and for 2025 seasons other than Fall,
 * GetSampledByStatistics turns the server's per-consultant totals into rows. From Fall 2025 on,
 * LoadSamplerStatistics fills lookup dictionaries through GetCompanyContactData, picks one work
 * order per field and credits that field to a field-level or farm-level sampler. It then publishes
 * the samplers that have assigned fields, sorted by name. Errors from either path go to
 * ErrorsMessage, which drives HasErrors and LoadingData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsClientDB;
using System.Collections.ObjectModel;
using System.Windows;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.SampledByStatisticsScreen
{
    [SRDITransient]
    public class SamplerStatistics_ViewModel : ViewModelBase
    {
        private string _companyName = "";
        public string CompanyName { get { return _companyName; } }
        private string _season = "";
        public string Season { get { return _season; } }

        private string _errorMessage = string.Empty;
        /// <summary>
        /// The setter also raises HasErrors, because HasErrors is derived from this text. Assigning
        /// the same value raises nothing.
        /// </summary>
        public string ErrorsMessage
        {
            get { return _errorMessage; }
            set
            {
                if (value != _errorMessage)
                {
                    _errorMessage = value;
                    RaisePropertyChanged(nameof(ErrorsMessage));
                    RaisePropertyChanged(nameof(HasErrors));
                }
            }
        }
        public bool HasErrors { get { return !string.IsNullOrEmpty(ErrorsMessage); } }

        Company _company = null;
        DBInfo _dbInfo = null;
        CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        ClientDeviceUser _clientDeviceUser = null;

        List<GetCompanySoilSampledByStatisticsConsultantDTO> _sampledByStatistics;
        public List<GetCompanySoilSampledByStatisticsConsultantDTO> SampledByStatistics
        {
            get { return _sampledByStatistics; }
            set
            {
                _sampledByStatistics = value;
                RaisePropertyChanged(nameof(SampledByStatistics));
            }
        }

        /// <summary>
        /// Keyed by field work order ID. The completeness score and the per-field depth and
        /// priority flags read from it.
        /// </summary>
        Dictionary<Guid, List<FieldWorkOrderSoilTestDto>> _fieldWorkOrderAndSoilTests = new Dictionary<Guid, List<FieldWorkOrderSoilTestDto>>();
        /// <summary>
        /// Maps field ID to farm ID and is used for the farm-level sampler lookup.
        /// </summary>
        Dictionary<Guid, Guid> _fieldToFarmDict = new Dictionary<Guid, Guid>();
        public Dictionary<Guid, Guid> FarmContactAndContactIds { get; set; } = new Dictionary<Guid, Guid>();
        public Dictionary<Guid, Guid> FieldWorkOrderAndFarmContactIdsForFwoRoles { get; set; } = new Dictionary<Guid, Guid>();
        /// <summary>
        /// Keyed by contact ID. It holds the running counters that fields are credited to, and
        /// GetCompanyContactData fills it.
        /// </summary>
        Dictionary<Guid, SamplerStatistics> _samplerByStatisticsDict = new Dictionary<Guid, SamplerStatistics>();
        Dictionary<Guid, CompanyFarmResponsibilityDto> _companyFarmResponsibilitiesDict = new Dictionary<Guid, CompanyFarmResponsibilityDto>();
        Dictionary<Guid, List<FieldWorkOrderDto>> _fieldWorkOrdersByField = new Dictionary<Guid, List<FieldWorkOrderDto>>();

        IFieldWorkOrderRoleRepository _fieldWorkOrderRoleRepo;
        public ObservableCollection<SamplerStatistics> SamplerByStatistics { get; set; } = new ObservableCollection<SamplerStatistics>();

        public SamplerStatistics_ViewModel(MELLAREXServerConnection serverConnection, IFieldWorkOrderRoleRepository fieldWorkOrderRoleRepo)
        {
            _serverConnection = serverConnection;
            _fieldWorkOrderRoleRepo = fieldWorkOrderRoleRepo;
        }
        public override Type WPFViewType()
        {
            return typeof(SamplerStatistics_View);
        }

        public async Task SetApp(CropRecordsApp app, Company company, string season)
        {
            this.App = app;
            _company = company;
            _companyName = _company.CompanyName;
            _season = season;
            _dbInfo = _company.DBInfo;

            this.HeaderText = "Sampler Statistics";

            var seasonAndYear = SeasonHelper.SeasonStringToSeasonAndYear(season);            
            
            try
            {
                LoadingData = true;

                // A 2025 season other than Fall, or any 2024 season, takes the first branch. Fall
                // 2025 or any 2026 season takes the second.
                if (seasonAndYear.Item2 < 2025 || seasonAndYear.Item2 == 2025 && seasonAndYear.Item1 != "Fall")
                {
                    await GetSampledByStatistics();
                }
                else
                {
                    await LoadSamplerStatistics();
                }
            }
            catch (Exception ex)
            {
                // An error already reported by the server response is kept instead of being
                // replaced by the exception message.
                if (string.IsNullOrEmpty(this.ErrorsMessage))
                {
                    ErrorsMessage = ex.Message;
                }
            }
          
            // LoadingData ends false on success and stays true when an error message is present.
            LoadingData = HasErrors;
        }

        private async Task GetCompanyContactData()
        {
            var result = await CropRecordsPCL.ServerConnection.GetCompanySamplerStatisticsRequest.GetCompanySamplerStatistics(_serverConnection, _company.CompanyID, _season);

            // A failed response only records its message. The dictionaries below are still
            // assigned from the same result.
            if (result.Errors || !result.Success) {
                this.ErrorsMessage = result.ErrorMessage;
            }            

            _fieldToFarmDict = result.FieldsAndFarms;
            FarmContactAndContactIds = result.CompanyFarmContactAndContactIds;
            _fieldWorkOrderAndSoilTests = result.FieldWorkOrdersAndSoilTests;
            FieldWorkOrderAndFarmContactIdsForFwoRoles = result.FieldWorkOrderAndFarmContactIds;
            _companyFarmResponsibilitiesDict = result.FarmAndResponsibilities;
            _fieldWorkOrdersByField = result.CompanyFieldWorkOrdersByField;

            foreach (var contactDTO in result.CompanyContacts)
            {
                // Contacts with an empty ID get no entry. TryAdd keeps the first entry when a
                // contact ID repeats, and entries added earlier on this instance are kept as well.
                if (contactDTO.ContactID != Guid.Empty)
                {
                    var samplerStatistics = new SamplerStatistics
                    {
                        ContactId = contactDTO.ContactID,
                        Name = contactDTO.FirstName + " " + contactDTO.LastName
                    };
                    _samplerByStatisticsDict.TryAdd(contactDTO.ContactID, samplerStatistics);
                }
            }
        }

        private async Task LoadSamplerStatistics()
        {
            ViewModelBase_Manager.ClearObservableCollection(SamplerByStatistics);

            await GetCompanyContactData();

            var otherFieldWorkOrders = new List<FieldWorkOrderDto>();

            foreach (var kvp in _fieldWorkOrdersByField)
            {
                Guid fieldID = kvp.Key;

                var fieldWorkOrdersForField = kvp.Value;

                // One work order represents each field, so a field counts once no matter how many
                // work orders it has.
                var fwo = FindBestFieldWorkOrder(fieldWorkOrdersForField);

                var fieldLevelSampler = GetFieldLevelSampler(fwo.FieldWorkOrderID);
                var farmLevelSampler = GetFarmLevelSampler(fieldID);
                otherFieldWorkOrders.AddRange(fieldWorkOrdersForField.Where(x => x.FieldWorkOrderID != fwo.FieldWorkOrderID));

                // A work order without soil tests gets an empty list, which makes both the depth
                // flag and the priority flag 0.
                var fieldWorkOrderSoilTests = _fieldWorkOrderAndSoilTests.TryGetValue(
                    fwo.FieldWorkOrderID,
                    out var soilTebsts
                    ) ? soilTebsts : new List<FieldWorkOrderSoilTestDto>();                

                int isSampled = fwo.Completed ? 1 : 0;
                // Ready means approved by the consultant but not yet completed, so a field counts
                // as either sampled or ready, never both.
                int isReady = fwo.ApprovedByConsultant && !fwo.Completed ? 1 : 0;
                int hasMultipleDepths = GetMultipleDepthCount(fieldWorkOrderSoilTests);
                int isPriorityField = GetPriorityFieldsCount(fieldWorkOrderSoilTests);

                // The field-level sampler from the work order's role takes precedence. The farm's
                // responsible contact is used only when no field-level sampler resolves, and
                // fields that match neither are not counted. Example: a completed field with one
                // soil test whose NumberOfDepths is neither empty nor Single Depth, and whose
                // LabPriority is 0, adds 1 to FieldsAssigned, 1 to FieldsSampled, 0 to
                // FieldsReady, 1 to MultipleDepths and 0 to PriorityFields.
                if (fieldLevelSampler != null)
                {
                    fieldLevelSampler.FieldsAssigned++;
                    fieldLevelSampler.FieldsSampled += isSampled;
                    fieldLevelSampler.FieldsReady += isReady;
                    fieldLevelSampler.MultipleDepths += hasMultipleDepths;
                    fieldLevelSampler.PriorityFields += isPriorityField;
                }
                else if(farmLevelSampler != null)
                {
                    farmLevelSampler.FieldsAssigned++;
                    farmLevelSampler.FieldsSampled += isSampled;
                    farmLevelSampler.FieldsReady += isReady;
                    farmLevelSampler.MultipleDepths += hasMultipleDepths;
                    farmLevelSampler.PriorityFields += isPriorityField;
                }               
            }

            // Samplers with no assigned fields are dropped, and the rest are ordered by name.
            var sortedList = _samplerByStatisticsDict.Values
                .Where(x => x.FieldsAssigned > 0)
                .OrderBy(s => s.Name);

            // The property is replaced with a new collection. Because the auto-property raises
            // nothing, the explicit notification below is what updates the view.
            SamplerByStatistics = new ObservableCollection<SamplerStatistics>(sortedList.ToList());


            RaisePropertyChanged(nameof(SamplerByStatistics));
        }

        public async Task GetSampledByStatistics()
        {
            ViewModelBase_Manager.ClearObservableCollection(SamplerByStatistics);
            var observableCollection = new ObservableCollection<SamplerStatistics>();

            var data = await GetCompanySoilSampledByStatisticsRequest.GetCompanySoilSampledByStatistics(_serverConnection, _season);

            // Rows are ordered by tested-field count, highest first, unlike the name order of the
            // other path.
            foreach (var item in data.Consultants.OrderByDescending(x => x.FieldsTested).ToList())
            {
                // Both counters take FieldsTested, so on this path assigned equals sampled. The
                // ready, depth and priority counters are not set here.
                var row = new SamplerStatistics()
                {
                    Name = item.ConsultantName,
                    FieldsSampled = item.FieldsTested,
                    FieldsAssigned = item.FieldsTested,
                };

                observableCollection.Add(row);
            }

            SamplerByStatistics = observableCollection;
            RaisePropertyChanged(nameof(SamplerByStatistics));
        }

        /// <summary>
        /// Follows work order ID to farm contact ID, then to contact ID, then to sampler. A miss at
        /// any step returns null.
        /// </summary>
        private SamplerStatistics? GetFieldLevelSampler(Guid fieldWorkOrderId)
        {
            if(!FieldWorkOrderAndFarmContactIdsForFwoRoles.TryGetValue(fieldWorkOrderId, out Guid farmContactId))
            {
                return null;
            }

            if(!FarmContactAndContactIds.TryGetValue(farmContactId, out Guid contactId))
            {
                return null;
            }

            if(!_samplerByStatisticsDict.TryGetValue(contactId, out var result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Follows field ID to farm ID, then to the farm's responsibility record, then to contact
        /// ID, then to sampler. It returns null on any missing link or on an empty farm contact ID
        /// or contact ID.
        /// </summary>
        private SamplerStatistics? GetFarmLevelSampler(Guid fieldId)
        {
            if(!_fieldToFarmDict.TryGetValue(fieldId, out Guid farmId))
            {
                return null;
            }

            if(!_companyFarmResponsibilitiesDict.TryGetValue(farmId, out var companyFarmResponsibilityDto))
            {
                return null;
            }

            if(companyFarmResponsibilityDto.FarmContactID == Guid.Empty)
            {
                return null;
            }
           
            if (!FarmContactAndContactIds.TryGetValue(companyFarmResponsibilityDto.FarmContactID, out Guid contactId))
            {
                return null;
            }

            if (contactId == Guid.Empty)
            {
                return null;
            }

            if(!_samplerByStatisticsDict.TryGetValue(contactId, out var sampler))
            {
                return null;
            }

            return sampler;
        }

        /// <summary>
        /// Returns a 0/1 flag, not a count. It is 1 when any soil test has a non-empty
        /// NumberOfDepths other than Single Depth, and an empty list gives 0.
        /// </summary>
        private int GetMultipleDepthCount(List<FieldWorkOrderSoilTestDto> soilTests)
        {
            var filteredSoilTests = soilTests.Where(x => !string.IsNullOrEmpty(x.NumberOfDepths) && x.NumberOfDepths != "Single Depth").ToList();

            return filteredSoilTests.Count > 0 ? 1 : 0;
        }

        /// <summary>
        /// Also a 0/1 flag: it is 1 when any soil test has a LabPriority above zero.
        /// </summary>
        private int GetPriorityFieldsCount(List<FieldWorkOrderSoilTestDto> soilTests)
        {
            var filteredSoilTests = soilTests.Where(x => x.LabPriority > 0).ToList();

            return filteredSoilTests.Count > 0 ? 1 : 0;
        }

        /// <summary>
        /// An empty list returns null, and a single order is returned without scoring. Otherwise
        /// the highest completeness score wins, with ties going to the latest WorkOrderDate.
        /// Example: a completed order with a multi-depth, priority soil test scores 3 and beats a
        /// completed order without soil tests, which scores 1. Two orders that both score 1 are
        /// decided by date.
        /// </summary>
        private FieldWorkOrderDto? FindBestFieldWorkOrder(List<FieldWorkOrderDto> fieldWorkOrders)
        {
            if (!fieldWorkOrders.Any())
            {
                return null;
            }

            if (fieldWorkOrders.Count == 1)
            {
                return fieldWorkOrders.First();
            }

            return fieldWorkOrders
                .Select(x => new { Score = CalculateFieldWorkOrderCompleteness(x), FieldWorkOrder = x })
                .OrderByDescending(x => x.Score)
                .ThenByDescending(x => x.FieldWorkOrder.WorkOrderDate)
                .First().FieldWorkOrder;
        }

        /// <summary>
        /// Scores range from 0 to 3. An incomplete order scores 0; any other order scores 1 plus
        /// the multiple-depth flag plus the priority flag. A completed order with no soil test
        /// entry scores 1.
        /// </summary>
        private int CalculateFieldWorkOrderCompleteness(FieldWorkOrderDto fieldWorkOrder)
        {
            int score = 0;

            if (!fieldWorkOrder.Completed)
            {
                return score;
            }

            score++;

            if (_fieldWorkOrderAndSoilTests.TryGetValue(fieldWorkOrder.FieldWorkOrderID, out List<FieldWorkOrderSoilTestDto>? soilTests))
            {
                int multipleDepths = GetMultipleDepthCount(soilTests);
                int priorityFields = GetPriorityFieldsCount(soilTests);

                score += multipleDepths + priorityFields;
            }

            return score;
        }
    }
}
