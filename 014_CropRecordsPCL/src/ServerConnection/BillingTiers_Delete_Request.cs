/*
 * Defines the request that deletes one billing tier of a company by both IDs, and a result that
 * holds only a success flag.
 */
using System;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class BillingTiers_Delete_RequestDTO
    {
        public Guid CompanyId { get; set; }
        public Guid BillingTierId { get; set; }
    }

    public class BillingTiers_Delete_ResultDTO
    {
        public bool Success { get; set; }
    }
}
