/*
 * Declares data shapes only, with no methods. They cover a query by company, farm and field with
 * an optional request type, a result listing log entries, and a status update request whose reply
 * has the full entry shape.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetSimpleRequestLogEntriesRequestDTO
    {
        public Guid CompanyID { get; set; }
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public string RequestType { get; set; } = string.Empty;  // optional
    }

    public class GetSimpleRequestLogEntriesResultDTO
    {
        public List<SimpleRequestLogEntryDTO> SimpleRequestLogEntries { get; set; } = new();
    }

    public class SimpleRequestLogEntryDTO
    {
        public Guid SimpleRequestLogEntryID { get; set; }

        public Guid RequestID { get; set; }
        public Guid CompanyID { get; set; }
        public Guid FarmID { get; set; }
        public Guid FieldID { get; set; }
        public Guid UserID { get; set; }
        public Guid ClientID { get; set; }
        public Guid ContactID { get; set; }

        public string RequestType { get; set; } = string.Empty;
        /// <summary>
        /// RequestJson and ResultJson default to "{}", so an unset entry holds an empty JSON
        /// object.
        /// </summary>
        public string RequestJson { get; set; } = "{}";

        /// <summary>
        /// These are non-nullable, so an unset timestamp reads as DateTime.MinValue.
        /// </summary>
        public DateTime Created { get; set; }
        public DateTime Started { get; set; }
        public DateTime Completed { get; set; }
        public string ResultJson { get; set; } = "{}";
        public string Status { get; set; } = string.Empty;
    }

    public class UpdateSimpleRequestLogEntryStatusRequestDTO
    {
        public Guid SimpleRequestLogEntryID { get; set; }
        public string Status { get; set; } = string.Empty;
    }

    /// <summary>
    /// Adds no members; it has exactly the fields of SimpleRequestLogEntryDTO.
    /// </summary>
    public class UpdateSimpleRequestLogEntryStatusResultDTO : SimpleRequestLogEntryDTO { }


}
