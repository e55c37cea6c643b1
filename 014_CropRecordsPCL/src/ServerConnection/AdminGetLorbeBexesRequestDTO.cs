/*
 * A request with no fields, and a result holding status flags, the admin LorbeBex rows and their
 * company rows.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetLorbeBexesRequestDTO
    {
        public AdminGetLorbeBexesRequestDTO()
        {
        }
    }

    public class AdminGetLorbeBexesResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Both lists start empty, so callers need no null check on a new result.
        /// </summary>
        public List<ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1> LorbeBexes { get; set; } = new List<ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1>();
        public List<ServerSync_Admin_GetLorbeBexes_Company_Result_V1> Companies { get; set; } = new List<ServerSync_Admin_GetLorbeBexes_Company_Result_V1>();
    }
}
