using System;

/// <summary>
/// For getting a list of company farm contacts to show on the contact card page, as well as their record counts
/// </summary>
public class GetCompanyFarmContactsForContactsRequestDTO
{
    /// <summary>
    /// Guid.Empty is the default when no company is given.
    /// </summary>
    public Guid CompanyID { get; set; } = Guid.Empty;
}
