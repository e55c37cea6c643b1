/*
 * Request and reply shapes for a company's sampler summary in one season. The reply lists each
 * sampler association with its fields, and separately lists the fields that have no sampler,
 * grouped by farm.
 */
namespace CropRecordsPCL.ServerConnection.Company.GetCompanySamplerStatisticsRequest;



public class GetCompanyAssignedSamplerSummaryRequestDTO
{
    public Guid CompanyId { get; set; }
    public string Season { get; set; } = string.Empty;
}

#region Result
public class AssignedSamplerSummaryDTO
{
    public Guid ContactId { get; set; }

    public Guid FarmContactId { get; set; }

    // Name for the Sampler's Association.
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Set independently of FieldIds; nothing in these classes keeps the count and the list in
    /// step.
    /// </summary>
    public int TotalFields { get; set; }
    public List<Guid> FieldIds { get; set; } = new();
}
public class FieldWithNoSamplerDTO
{
    public Guid FarmId { get; set; }
    public string FarmName { get; set; } = string.Empty;
    public List<Guid> FieldIds { get; set; } = new();
}

public class GetCompanyAssignedSamplerSummaryResultDTO : BaseResultDTO<CompanyAssignedSamplerSummaryData>
{ }

public class CompanyAssignedSamplerSummaryData
{
    public List<AssignedSamplerSummaryDTO> SamplerStatistics { get; set; } = new();
    public List<FieldWithNoSamplerDTO> FieldsWithNoSampler { get; set; } = new();
}
#endregion
