/*
 * Sampling access properties shared by the DTO and its copying helpers, with timestamps held as
 * NodaTime Instants.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSamplingAccessProperties {
        Guid CompanyFarmSamplingAccessID { get; set; }
        Guid SamplingCompanyID { get; set; }
        Guid OwnedByCompanyID { get; set; }
        Guid FarmID { get; set; }
        bool Active { get; set; }
        NodaTime.Instant CreatedAt { get; set; }
        NodaTime.Instant UpdatedAt { get; set; }
    }
}
