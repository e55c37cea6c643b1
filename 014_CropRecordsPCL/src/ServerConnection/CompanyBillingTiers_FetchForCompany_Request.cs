/*
 * Defines the request for a company's billing tier under a billing company at a reference time
 * given in ticks. The result holds the tier joined with its details, or null.
 */
using System;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class CompanyBillingTiers_FetchForCompany_RequestDTO
    {
        public Guid CompanyId { get; set; } 
        public Guid BillingCompanyId { get; set; }
        public long ReferenceTicks { get; set; }
    }

    public class CompanyBillingTiers_FetchForCompany_ResultDTO
    {
        public CropRecordsPCL.Models.CompanyBillingTierWithBillingTierDto? CompanyBillingTier { get; set; }
    }
}
