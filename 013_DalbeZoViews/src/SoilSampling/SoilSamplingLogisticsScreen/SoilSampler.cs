/*
 * Plain data holder for a soil sampler: a display name plus farm-contact and contact ids, both
 * defaulting to Guid.Empty.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using NLog;
using NodaTime;
using System;

namespace DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen
{
    public class SoilSampler
    {
        public string Name { get; set; } = String.Empty;

        public Guid FarmContactId { get; set; } = Guid.Empty;

        public Guid ContactId { get; set; } = Guid.Empty;

        public SoilSampler()
        {
        }
    }
}
