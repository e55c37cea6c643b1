/*
 * Defines a sensor-reading record and two extension methods that move its twelve properties
 * between IPesslSensorProperties objects. ToDto builds a new PesslSensorDto from a source, and
 * FromDto overwrites a target from a source. A round trip through both keeps every value except,
 * by default, the ID.
 */
using NodaTime;
using CropRecordsPCL.Pessl.PesslSensor;

namespace RenraTec.Pessl.PesslSensor
{
    public class PesslSensorDto : IPesslSensorProperties
    {
        public long ID { get; set; }
        public string StationID { get; set; }
        public string SensorName { get; set; }
        public Instant ObservationDate { get; set; }
        public string ObservationDateByHour { get; set; }
        public Instant RegisteredDate { get; set; }
        public string Mac { get; set; }
        public int Code { get; set; }
        public int Channel { get; set; }
        public string Unit { get; set; }
        public string JsonValues { get; set; }
        public bool Deleted { get; set; }
    }

    public static class PesslSensorExtensions
    {
        /// <summary>
        /// Copies all twelve properties, ID included, into a fresh object, so later assignments to
        /// the result's properties do not change the source.
        /// </summary>
        public static PesslSensorDto ToDto(this IPesslSensorProperties that) => new()
        {
            ID = that.ID,
            StationID = that.StationID,
            SensorName = that.SensorName,
            ObservationDate = that.ObservationDate,
            ObservationDateByHour = that.ObservationDateByHour,
            RegisteredDate = that.RegisteredDate,
            Mac = that.Mac,
            Code = that.Code,
            Channel = that.Channel,
            Unit = that.Unit,
            JsonValues = that.JsonValues,
            Deleted = that.Deleted
        };

        /// <summary>
        /// ID is written only when includeId is true. With the default false, a target whose ID is
        /// 7 keeps 7 even when dto.ID is 12, so the target takes the new values without changing
        /// its ID.
        /// </summary>
        public static void FromDto(this IPesslSensorProperties that, IPesslSensorProperties dto, bool includeId = false)
        {
            that.StationID = dto.StationID;
            that.SensorName = dto.SensorName;
            that.ObservationDate = dto.ObservationDate;
            that.ObservationDateByHour = dto.ObservationDateByHour;
            that.RegisteredDate = dto.RegisteredDate;
            that.Mac = dto.Mac;
            that.Code = dto.Code;
            that.Channel = dto.Channel;
            that.Unit = dto.Unit;
            that.JsonValues = dto.JsonValues;
            that.Deleted = dto.Deleted;
            if (includeId)
            {
                that.ID = dto.ID;
            }
        }
    }
}
