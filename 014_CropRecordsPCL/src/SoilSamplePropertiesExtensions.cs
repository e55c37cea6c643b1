/*
 * Maps batches to and from the DTO and treats the Status string as a small state machine:
 * predicates tell which action a status allows, and the Mark methods set a new status and log it
 * with the user and time. The Mark methods do not consult the predicates.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsPCL;

public static class SoilSamplePropertiesExtensions
{
    public static SoilSampleBatchDto ToDto(this ISoilSampleBatch source)
    {
        return new SoilSampleBatchDto
        {
            SoilSampleBatchID = source.SoilSampleBatchID,
            BatchID = source.BatchID,
            StatusHistory = source.StatusHistory,
            Status = source.Status,
            Created = source.Created
        };
    }

    /// <summary>
    /// Copies every field except the ID unless includeId is true, so by default the target keeps
    /// its own SoilSampleBatchID.
    /// </summary>
    public static void FromDto(this ISoilSampleBatch target, ISoilSampleBatch source, bool includeId = false)
    {


        target.BatchID = source.BatchID;
        target.StatusHistory = source.StatusHistory;
        target.Status = source.Status;
        target.Created = source.Created;

        if (includeId)
        {
            target.SoilSampleBatchID = source.SoilSampleBatchID;
        }
    }

    /// <summary>
    /// Statuses are compared as exact, case-sensitive strings, matching the values the Mark methods
    /// write.
    /// </summary>
    public static bool CanHaveSamplesRemoved(this ISoilSampleBatch source)
    {
        return source.Status == "Analyzing";
    }

    public static bool CanBeCanceled(this ISoilSampleBatch source)
    {
        return source.Status is "Generated" or "Unknown";
    }

    public static bool CanBeAnalyzed(this ISoilSampleBatch source)
    {
        return source.Status == "Generated";
    }

    public static bool CanBeCompleted(this ISoilSampleBatch source)
    {
        return source.Status == "Analyzing";
    }


    public static void MarkAsGenerated(this ISoilSampleBatch target, Guid userId)
    {
        target.MarkAs("Generated", userId);
    }

    public static void MarkAsAnalyzing(this ISoilSampleBatch target, Guid userId)
    {
        target.MarkAs("Analyzing", userId);
    }

    public static void MarkAsCancelled(this ISoilSampleBatch target, Guid userId)
    {
        target.MarkAs("Cancelled", userId);
    }

    public static void MarkAsCompleted(this ISoilSampleBatch target, Guid userId)
    {
        target.MarkAs("Completed", userId);
    }

    public static void MarkAsUnknown(this ISoilSampleBatch target, Guid userId)
    {
        target.MarkAs("Unknown", userId);
    }


    /// <summary>
    /// Status is set before the entry is built, so the entry records the new state; the time is
    /// local DateTime.Now, and StatusHistory must not be null.
    /// </summary>
    private static void MarkAs(this ISoilSampleBatch target, string state, Guid userId)
    {
        target.Status = state;
        target.StatusHistory.StatusHistory.Add(new StatusHistoryEntry
            { Status = target.Status, Date = DateTime.Now, UserID = userId });
    }

    /// <summary>
    /// Zero-pads the part after a single dash to five characters, so "B-42" becomes "B-00042". Null
    /// or empty gives empty, any other number of dashes returns the ID unchanged, and a longer
    /// suffix is not shortened.
    /// </summary>
    public static string GetSortableBatchID(this ISoilSampleBatch source)
    {
        if (string.IsNullOrEmpty(source.BatchID))
            return string.Empty;

        var parts = source.BatchID.Split("-");
        if (parts.Length != 2)
            return source.BatchID;

        return parts[0] + "-" + parts[1].PadLeft(5, '0');
    }
}
