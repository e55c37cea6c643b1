/*
 * Holds a map generation schedule: the frequency, the local hour and minute, and the weekday used
 * for weekly runs. A new instance means daily at 04:30, with Sunday as the weekday and the first
 * format version.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models
{
    public class SwatMapScheduler_V01
    {
        public string version = "VERSION_001";
        public SwatMapSchedulerFrequency frequency { get; set; } = SwatMapSchedulerFrequency.Daily;
        public int localHour { get; set; } = 4;
        public int localMinute { get; set; } = 30;
        public DayOfWeek dayOfGenerationIfWeekly { get; set; }

        public SwatMapScheduler_V01()
        {
            version = "VERSION_001";
            frequency = SwatMapSchedulerFrequency.Daily;
            dayOfGenerationIfWeekly = DayOfWeek.Sunday;
            localHour = 4;
            localMinute = 30;
        }
    }
}
