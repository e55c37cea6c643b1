/*
 * A request with no fields, and a result with status flags plus non-admin LorbeBex and company
 * rows built from the V1 sync types.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLorbeBexesRequestDTO
    {
        public GetLorbeBexesRequestDTO()
        {
        }
    }

    public class GetLorbeBexesResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Both lists start empty.
        /// </summary>
        public List<ServerSync_GetLorbeBexes_LorbeBex_Result_V1> LorbeBexes { get; set; } = new List<ServerSync_GetLorbeBexes_LorbeBex_Result_V1>();
        public List<ServerSync_GetLorbeBexes_Company_Result_V1> Companies { get; set; } = new List<ServerSync_GetLorbeBexes_Company_Result_V1>();
    }
}
