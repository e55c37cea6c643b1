/*
 * Lists days Sunday through Saturday as values 0 to 6, the same order as DayOfWeek.
 */
namespace CropRecordsPCL.Models
{
    public enum SwatMapSchedulerDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
