/*
 * Declares async repository queries that tell whether a company is internal, given either its Guid
 * or a company object, and that fetch internal company Guids as a read-only set, which suits
 * repeated membership checks. IInternalCompanyProperties links each internal entry to a CompanyID.
 * Every token parameter is nullable and defaults to null.
 */
using System;
using Microsoft.Extensions.Caching.Memory;

namespace CropRecordsPCL.Models.Company.InternalCompany;

public interface IInternalCompanyAsyncRepository : IAsyncRepository<IInternalCompanyProperties>
{
    public Task<bool> IsInternalCompany(Guid companyId, CancellationToken? cancellationToken = default);
    public Task<bool> IsInternalCompany(ICompanyProperties company, CancellationToken? cancellationToken = default);
    public Task<IReadOnlySet<Guid>> GetInternalCompanyIds(CancellationToken? cancellationToken = default);
}

public interface IInternalCompanyProperties
{
    public Guid InternalCompanyID { get; set; }
    public Guid CompanyID { get; set; }
}
