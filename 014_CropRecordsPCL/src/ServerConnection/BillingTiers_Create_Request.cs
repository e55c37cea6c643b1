/*
 * Defines the request that creates a billing tier from a company ID and a name, and the result
 * holding the created tier, which can be null.
 */
using System;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class BillingTiers_Create_RequestDTO
    {
        public Guid CompanyId { get; set; }
        public string Name { get; set; } = string.Empty;
    }

    public class BillingTiers_Create_ResultDTO
    {
        public CropRecordsPCL.Models.BillingTierDto? BillingTier { get; set; }
    }
}
