/*
 * Plain data for a named billing tier that belongs to a company.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IBillingTierProperties
    {
        public Guid BillingTierId { get; set; }
        public Guid CompanyId { get; set; }
        public string Name { get; set; }
    }
}
