using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The match count is always taken from the live list, so it cannot drift from Matches.
    /// </summary>
    public class TissueTestAssignFieldResult
    {
        /// <summary>
        /// The number of matches from the sql that is returned
        /// </summary>
        public int MatchCount { get { return Matches.Count; } }
        /// <summary>
        /// The list that is returned from the sql query with id, lat, lng (no actual model info so this
        /// can be used for both fields and schedules. it is the minimum information to match a tissue test)
        /// </summary>
        public List<TissueTestSampleIDInfo> Matches = new List<TissueTestSampleIDInfo>();
    }
}
