/*
 * Plain data holder that pairs an ID string with a list of MJD_Link entries; Links is null until
 * assigned.
 */
using System.Collections.Generic;


namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Resource
    {
        public List<MJD_Link> Links;
        public string ID;
    }
}
