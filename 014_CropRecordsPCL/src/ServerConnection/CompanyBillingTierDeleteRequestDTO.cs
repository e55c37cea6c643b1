/*
 * Request and result shapes for deleting one billing tier, keyed by both the company ID and the
 * tier ID. The result only reports whether the delete succeeded.
 */
using System;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection
{
    public class CompanyBillingTiers_Delete_RequestDTO
    {
        public Guid CompanyId { get; set; }
        public Guid CompanyBillingTierId { get; set; }
    }

    public class CompanyBillingTiers_Delete_ResultDTO
    {
        public bool Success { get; set; }
    }
}
