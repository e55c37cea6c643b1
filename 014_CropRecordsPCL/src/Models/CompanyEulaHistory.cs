/*
 * Record of one EULA version accepted for a company, holding the company id, a user history id,
 * the version text and the acceptance time as DateTime ticks.
 */
namespace CropRecordsPCL.Models;

public class CompanyEulaHistory
{
    /// <summary>
    /// Each argument is assigned to its matching property and no value is checked.
    /// </summary>
    public CompanyEulaHistory(Guid companyEulaHistoryId, Guid companyId, Guid userEulaHistoryId, string eulaVersion,
        long acceptedDateUtcTicks)
    {
        CompanyEulaHistoryID = companyEulaHistoryId;
        CompanyID = companyId;
        UserEulaHistoryID = userEulaHistoryId;
        EulaVersion = eulaVersion;
        AcceptedDateUtcTicks = acceptedDateUtcTicks;
    }

    public Guid CompanyEulaHistoryID { get; set; }
    public Guid CompanyID { get; set; }
    public Guid UserEulaHistoryID { get; set; }
    public string EulaVersion { get; set; }
    public long AcceptedDateUtcTicks { get; set; }
}
