/*
 * Extends CR_EventArgs with a farm ID and a farm fertilizer rate limit ID, both Guid.Empty until
 * set.
 */
using System;
using CropRecordsClientDB.Models;

namespace CropRecordsClientDB
{
    public class FarmFertilizerRateLimit_EventArgs : CR_EventArgs
    {
		public Guid FarmID = Guid.Empty;
		public Guid FarmFertilizerRateLimitID = Guid.Empty;

	}
}
