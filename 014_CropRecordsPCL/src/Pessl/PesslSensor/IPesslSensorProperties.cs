/*
 * Property contract for one sensor observation row, holding the station, sensor, timing, channel
 * and unit, with the measured values kept as JSON text.
 */
using NodaTime;

namespace CropRecordsPCL.Pessl.PesslSensor
{
    public interface IPesslSensorProperties
    {
        /// <summary>
        /// The key is a long number, unlike the Guid keys used by the location types.
        /// </summary>
        long ID { get; set; }

        string StationID { get; set; }

        string SensorName { get; set; }

        Instant ObservationDate { get; set; }

        string ObservationDateByHour { get; set; }

        Instant RegisteredDate { get; set; }

        string Mac { get; set; }

        int Code { get; set; }

        int Channel { get; set; }

        string Unit { get; set; }

        string JsonValues { get; set; }

        bool Deleted { get; set; }
    }
}
