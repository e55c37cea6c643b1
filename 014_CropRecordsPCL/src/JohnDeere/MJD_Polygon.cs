/*
 * Holds a polygon's rings as a list, which is null until assigned.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Polygon
    {
        public List<MJD_Ring> Rings { get; set; }
    }
}
