/*
 * Page number, page size and optional start and end dates for a paged search.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTQueueMessageRepositorySearchParams
{
    public int Page { get; set; }
    public int NumPerPage { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}
