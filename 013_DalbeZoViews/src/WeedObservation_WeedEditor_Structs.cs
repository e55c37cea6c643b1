/*
 * Plain holders for one weed and one weed type, each pairing a display name with its Guid key;
 * both start with an empty name and Guid.Empty.
 */
using System;

namespace DalbeZo.Views
{
    public class WeedEditor_Weed
    {
        public string WeedName { get; set; }
        public Guid WeedID { get; set; }

        public WeedEditor_Weed()
        {
            WeedName = "";
            WeedID = Guid.Empty;
        }
    }


    public class WeedEditor_WeedType
    {
        public string WeedTypeName { get; set; }
        public Guid WeedTypeID { get; set; }

        public WeedEditor_WeedType()
        {
            WeedTypeName = "";
            WeedTypeID = Guid.Empty;
        }
    }
}
