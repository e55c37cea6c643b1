using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Sync
{
    //As returned by the server
    // this carries a list of histories for items that failed
    //     because failure means device needs to be trained on 
    //     the latest histories

    public class FileSyncTopicChangeResult_V1
    {
        /// <summary>
        /// Success, ChangeNotRequired and Error are independent flags. Test each one rather than
        /// inferring one from another.
        /// </summary>
        public bool Success { get; set; }

        public bool ChangeNotRequired { get; set; }

        public bool Error { get; set; }

        /// <summary>
        /// Matches FileSyncTopicChangeRequest_V1.FileSyncTopicChangeID from the request.
        /// </summary>
        public Guid FileSyncTopicChangeID { get; set; } = Guid.Empty;

        public string ErrorMessage { get; set; } = "";

        /// <summary>
        /// History entry recorded for this change. Guid.Empty when none was recorded.
        /// </summary>
        public Guid FileSyncTopicHistoryID { get; set; } = Guid.Empty;


        // Obsolete, this is not used with v2 of Submit Topic Changes
        //If there was an error (Which is different than not being able to accept changes because ChangeNotRequired)
        // this CAN return some or all of the histories that affect the file we are trying to synchronize
        // if an empty list comes back, we know the file has been deleted.  This is only returned when there is a cause for
        // failure
        public List<FileSyncTopicHistoryFileEntry_V1> Histories { get; set; } = new List<FileSyncTopicHistoryFileEntry_V1>();
    }

}
