/*
 * Result shape for creating a company billing tier, holding that tier.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
	public class CompanyBillingTiers_Create_ResultDTO
	{
		public CompanyBillingTierDto CompanyBillingTier { get; set; }
	}
}
