/*
 * Weekly is 0 and Daily 1; each Every_N_Days member has value N, so Every_3_Days is 3.
 */
namespace CropRecordsPCL.Models
{
    public enum SwatMapSchedulerFrequency
    {
        Weekly,
        Daily,
        Every_2_Days,
        Every_3_Days,
        Every_4_Days,
        Every_5_Days,
        Every_6_Days
    }
}
