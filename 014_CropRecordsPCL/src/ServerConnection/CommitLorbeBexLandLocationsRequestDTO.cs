/*
 * The request carries the corrected EC points to write, and the result reports status flags and a
 * processed row count.
 */
using CropRecordsPCL.LorbeBex;

namespace CropRecordsPCL.ServerConnection
{
    public class CommitLorbeBexLandLocationsRequestDTO
    {
        public List<JSONCorrectedECs> ListOfPointsToBeUpdated { get; set; } = new List<JSONCorrectedECs>();
    }

    public class CommitLorbeBexLandLocationsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Starts at -1, so an unset count can be told apart from zero rows processed.
        /// </summary>
        public int RowsProcessed { get; set; } = -1;
    }
}
