/*
 * Soil moisture DTO that implements the moisture properties, plus extensions that copy between
 * implementations.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class QualeVexIOTSoilMoistureDto : IQualeVexIOTSoilMoistureProperties
    {
        public Guid QualeVexIOTSoilMoistureId { get; set; }
        public Guid QualeVexIOTRecordId { get; set; }
        public string QualeVexIOTDeviceId { get; set; }
        public Guid QualeVexIOTDeviceDepthId { get; set; }
        public double Value { get; set; }
        /// <summary>
        /// The filtered reading is kept next to the raw Value; both are copied in either direction.
        /// </summary>
        public double FilteredValue { get; set; }
    }

    public static class QualeVexIOTSoilMoistureExtensions
    {
        /// <summary>
        /// Copies all six fields, including the moisture id.
        /// </summary>
        public static QualeVexIOTSoilMoistureDto ToDto(this IQualeVexIOTSoilMoistureProperties that)
        {
            return new QualeVexIOTSoilMoistureDto()
            {
                QualeVexIOTSoilMoistureId = that.QualeVexIOTSoilMoistureId,
                QualeVexIOTRecordId = that.QualeVexIOTRecordId,
                QualeVexIOTDeviceId = that.QualeVexIOTDeviceId,
                QualeVexIOTDeviceDepthId = that.QualeVexIOTDeviceDepthId,
                Value = that.Value,
                FilteredValue = that.FilteredValue
            };
        }

        /// <summary>
        /// Copies the five non-id fields; the target's moisture id is replaced only when includeId
        /// is true.
        /// </summary>
        public static void FromDto(
            this IQualeVexIOTSoilMoistureProperties that,
            IQualeVexIOTSoilMoistureProperties dto,
            bool includeId = false)
        {
            that.QualeVexIOTRecordId = dto.QualeVexIOTRecordId;
            that.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
            that.QualeVexIOTDeviceDepthId = dto.QualeVexIOTDeviceDepthId;
            that.Value = dto.Value;
            that.FilteredValue = dto.FilteredValue;

            if (includeId)
            {
                that.QualeVexIOTSoilMoistureId = dto.QualeVexIOTSoilMoistureId;
            }
        }
    }
}
