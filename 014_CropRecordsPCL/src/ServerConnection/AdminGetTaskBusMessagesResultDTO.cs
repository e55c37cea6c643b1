/*
 * Defines the paged task bus query and its result. Filters, a page size and a cursor go out. A
 * page of message summaries comes back, together with the task types and statuses that can be
 * offered as filter choices.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetTaskBusMessagesRequestDTO
    {
        public List<string> TaskTypeFilters { get; set; } = new List<string>();
        public List<string> StatusFilters { get; set; } = new List<string>();
        public string KeywordFilter { get; set; } = "";
        /// <summary>
        /// Fifty messages per page unless the caller sets another size.
        /// </summary>
        public int PageSize { get; set; } = 50;
        /// <summary>
        /// Defaults to the current UTC time in ticks at construction, so a DTO whose ceiling is not
        /// set uses the moment it was created.
        /// </summary>
        public long MaxRequestTimestampTicks { get; set; } = DateTime.UtcNow.Ticks;
        /// <summary>
        /// Null marks a request with no previous page to continue after.
        /// </summary>
        public Guid? LastTaskId { get; set; } = null;
    }

    public class AdminGetTaskBusMessagesResultDTO
    {
        public List<AdminGetTaskBusMessagesResultMessageDTO> Messages { get; set; } = new List<AdminGetTaskBusMessagesResultMessageDTO>();
        public List<string> AvailableTaskTypes { get; set; } = new List<string>();
        public List<string> AvailableStatuses { get; set; } = new List<string>();
    }

    public class AdminGetTaskBusMessagesResultMessageDTO
    {
        public Guid TaskID { get; set; }
        
        public string Topic { get; set; } = "";
        public string TaskType { get; set; } = "";
        public long Priority { get; set; }

        public string Status { get; set; } = "";
        public List<string> ErrorMessages { get; set; } = new List<string>();

        public DateTime RequestTimeStamp { get; set; } 
        /// <summary>
        /// The page fetcher copies the last message's value of this field into its cursor.
        /// </summary>
        public long RequestTimeStampTicks { get; set; }
    }
}
