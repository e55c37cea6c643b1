/*
 * Holds a ring's type string, a Passable flag and its list of points.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.JohnDeere
{

    public class MJD_Ring
    {
        public string Type { get; set; }
        public bool Passable { get; set; }
        public List<MJD_Point> Points { get; set; }
    }
}
