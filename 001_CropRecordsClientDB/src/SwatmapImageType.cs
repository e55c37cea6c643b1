/*
 * Six map images numbered 0 to 5 and their legends from 6 on, where map 4 has a second legend,
 * Map4Legendb.
 */
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public enum SwatmapImageType
    {
        Map1 = 0,
        Map2 = 1,
        Map3 = 2,
        Map4 = 3,
        Map5 = 4,
        Map6 = 5,
        Map1Legend = 6,
        Map2Legend = 7,
        Map3Legend = 8,
        Map4Legend = 9,
        Map4Legendb = 10,
        Map5Legend = 11,
        Map6Legend = 12
    }
}
