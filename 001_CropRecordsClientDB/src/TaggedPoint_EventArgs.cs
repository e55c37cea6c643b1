/*
 * Event data naming a tagged point and its parent by ID and type string, all starting empty.
 */
using System;

namespace CropRecordsClientDB
{
    public class TaggedPoint_EventArgs : CR_EventArgs
    {
//----------------------------------
// PUBLIC PROPERTIES
//------------------------------------
        public Guid TaggedPointID = Guid.Empty;
        public Guid ParentObjectID = Guid.Empty;
        public string ParentObjectType = "";

    }
}
