/*
 * A named setting whose value is held as a string, with a description, job type, origin and
 * creation time.
 */
using System;

namespace CropRecordsPCL.Models.JobScheduler.JobSettings
{
    public interface IJobSettingsProperties
    {


        Guid JobSettingsID { get; set; }
        string  SettingName { get; set; }
        string SettingValue {  get; set; }
        string Description   { get; set; }
        string JobType { get; set; }
        string Origin { get; set; }
        long CreateDate { get; set; }
    }

}
