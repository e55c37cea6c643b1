/*
 * Defines the request for all billing tiers of one company, and a result whose tier list defaults
 * to an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class BillingTiers_FetchByCompany_RequestDTO
    {
        public Guid CompanyId { get; set; }
    }

    public class BillingTiers_FetchByCompany_ResultDTO
    {
        public List<CropRecordsPCL.Models.BillingTierDto> BillingTiers { get; set; } = new List<CropRecordsPCL.Models.BillingTierDto>();
    }
}
