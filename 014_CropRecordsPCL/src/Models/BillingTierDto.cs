/*
 * Carries a billing tier's id, its company's id and a name that defaults to empty.
 */
using System;

namespace CropRecordsPCL.Models
{
    public class BillingTierDto : IBillingTierProperties
    {
        public Guid BillingTierId { get; set; }
        public Guid CompanyId { get; set; }
        public string Name { get; set; } = "";
    }
}
