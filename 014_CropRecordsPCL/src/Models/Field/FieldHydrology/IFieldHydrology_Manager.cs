/*
 * Reads the SWAT map scheduler settings, which a field hydrology record stores as JSON text. Text
 * containing the "VERSION_001" marker is deserialized as it is; any other text is replaced by a
 * default scheduler's JSON, saved, and then deserialized.
 */
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.Field.FieldHydrology;

public static class IFieldHydrology_Manager
{
    public static SwatMapScheduler_V01 LoadSwatMapScheduler(this IFieldHydrology fieldHydrology)
    {
        if (fieldHydrology.SchedulerSettings.Contains("VERSION_001"))
        {
            return JsonConvert.DeserializeObject<SwatMapScheduler_V01>(fieldHydrology.SchedulerSettings)!;
        }

        // This overwrites the stored settings even when they are non-empty text without the
        // marker.
        fieldHydrology.SchedulerSettings = JsonConvert.SerializeObject(new SwatMapScheduler_V01());
        fieldHydrology.Save();
        return JsonConvert.DeserializeObject<SwatMapScheduler_V01>(fieldHydrology.SchedulerSettings)!;

    }
}
