/*
 * Request that links a company to a billing tier under a billing company, each identified by a
 * GUID.
 */
using System;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class CompanyBillingTiers_Create_RequestDTO
    {
        public Guid BillingCompanyId { get; set; }
        public Guid CompanyId { get; set; }
        public Guid BillingTierId { get; set; }
    }
}
