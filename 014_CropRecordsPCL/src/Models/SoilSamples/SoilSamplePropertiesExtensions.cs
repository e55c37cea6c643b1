/*
 * Extension methods over ISoilSampleProperties that copy sample fields, read tick-based dates, and
 * work out a sample's lab state from which of its date ticks, batch fields, soil test ID and
 * machine bitmasks are set. SetState is the writer. It resets or stamps those fields for the
 * chosen state, then appends a dated entry to the JSON status history, which GetStatusHistory and
 * the status-date lookups read back. GetState, GetCompletionDate and HasBeenBatched recompute the
 * state from the fields alone, not from the history. The batch helpers group samples by field and
 * work-order test, order them for sequencing and trim a list to a size limit without splitting
 * groups. They also build TelveVex lab numbers of the form BatchID-BatchSampleNumber, which key
 * the lookup and the blank soil test built at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;
using CropRecordsPCL.TelveVex;
using Newtonsoft.Json;

namespace CropRecordsPCL.Models.SoilSamples;

public static class SoilSamplePropertiesExtensions
{
  /// <summary>
  /// Joins FieldID and FieldWorkOrderSoilTestID in GetBatchGroupKey and is split on again in
  /// GetBatchGroupValues, so both must use this same value. A Guid's standard text form holds no
  /// colons, so the split yields exactly two parts.
  /// </summary>
  private const string PrivateDelimiter = "::";

  /// <summary>
  /// Copies every interface property, SoilSampleID included, into a new SoilSampleDto.
  /// StatusHistory is copied as its raw JSON string, not as a parsed log.
  /// </summary>
  public static SoilSampleDto ToDto(this ISoilSampleProperties source)
    => new()
       {
         SoilSampleID = source.SoilSampleID,
         FieldWorkOrderSoilTestID = source.FieldWorkOrderSoilTestID,
         FieldOperationID = source.FieldOperationID,
         CompanyID = source.CompanyID,
         FarmID = source.FarmID,
         FieldID = source.FieldID,
         CropPlantingID = source.CropPlantingID,
         SoilTestSampleNameID = source.SoilTestSampleNameID,
         SampleName = source.SampleName,
         Depth = source.Depth,
         Priority = source.Priority,
         Notes = source.Notes,
         Lab = source.Lab,
         SampledDateTicks = source.SampledDateTicks,
         ReceivedByLabTicks = source.ReceivedByLabTicks,
         ImportedDateTicks = source.ImportedDateTicks,
         SoilTestID = source.SoilTestID,
         Package = source.Package,
         InvoicePackage = source.InvoicePackage,
         BatchID = source.BatchID,
         BatchSampleNumber = source.BatchSampleNumber,
         StatusHistory = source.StatusHistory,
         RequiresRedo = source.RequiresRedo,
         MachinesImported = source.MachinesImported,
         RedoMachines = source.RedoMachines,
         PreparedByLabTicks = source.PreparedByLabTicks
       };

  /// <summary>
  /// Copies the same properties as ToDto from any ISoilSampleProperties onto target. Target's
  /// SoilSampleID is left untouched unless includeId is true, so an existing record can take
  /// another's values while keeping its own identity.
  /// </summary>
  public static void FromDto(this ISoilSampleProperties target, ISoilSampleProperties source, bool includeId = false)
  {
    target.FieldWorkOrderSoilTestID = source.FieldWorkOrderSoilTestID;
    target.FieldOperationID         = source.FieldOperationID;
    target.CompanyID                = source.CompanyID;
    target.FarmID                   = source.FarmID;
    target.FieldID                  = source.FieldID;
    target.CropPlantingID           = source.CropPlantingID;
    target.SoilTestSampleNameID     = source.SoilTestSampleNameID;
    target.SampleName               = source.SampleName;
    target.Depth                    = source.Depth;
    target.Priority                 = source.Priority;
    target.Notes                    = source.Notes;
    target.Lab                      = source.Lab;
    target.SampledDateTicks         = source.SampledDateTicks;
    target.ReceivedByLabTicks       = source.ReceivedByLabTicks;
    target.ImportedDateTicks        = source.ImportedDateTicks;
    target.SoilTestID               = source.SoilTestID;
    target.Package                  = source.Package;
    target.InvoicePackage           = source.InvoicePackage;
    target.BatchID                  = source.BatchID;
    target.BatchSampleNumber        = source.BatchSampleNumber;
    target.StatusHistory            = source.StatusHistory;
    target.MachinesImported         = source.MachinesImported;
    target.RedoMachines             = source.RedoMachines;
    target.PreparedByLabTicks       = source.PreparedByLabTicks;
    target.RequiresRedo             = source.RequiresRedo;

    if (includeId)
      target.SoilSampleID = source.SoilSampleID;
  }

  /// <summary>
  /// Tick fields use 0 as "not set", so an unset date comes back as DateTime.MinValue. The result's
  /// Kind is Unspecified, even though SetState stamps these ticks from DateTime.UtcNow by default.
  /// </summary>
  public static DateTime GetSampledDate(this ISoilSampleProperties source)
    => new(source.SampledDateTicks);

  public static DateTime GetReceivedDate(this ISoilSampleProperties source)
    => new(source.ReceivedByLabTicks);

  public static DateTime GetPreppedDate(this ISoilSampleProperties source)
    => new(source.PreparedByLabTicks);

  /// <summary>
  /// Returns the import date only while GetState yields "Lab Processed". A sample that has imported
  /// data but is still "Lab Processing" gets DateTime.MinValue (0 ticks).
  /// </summary>
  public static DateTime GetCompletionDate(this ISoilSampleProperties source)
    => source.GetState() == "Lab Processed" ? source.GetImportedDate() : new DateTime(0);

  /// <summary>
  /// Takes the latest entry whose Status equals state, or DateTime.MinValue when the history has no
  /// such entry. The match is an exact, case-sensitive string comparison.
  /// </summary>
  public static DateTime GetMostRecentStatusDate(this ISoilSampleProperties source, string state)
    => source.GetMostRecentStatusEntry(state)?.Date ?? new DateTime(0);

  /// <summary>
  /// Takes the latest date across all entries regardless of status. Unlike the overload above, an
  /// empty history gives null rather than MinValue.
  /// </summary>
  public static DateTime? GetMostRecentStatusDate(this ISoilSampleProperties source)
    => source.GetStatusHistory().StatusHistory.OrderBy(x => x.Date).LastOrDefault()?.Date ?? null;

  /// <summary>
  /// Takes the earliest entry for state, with the same MinValue fallback as
  /// GetMostRecentStatusDate.
  /// </summary>
  public static DateTime GetFirstStatusDate(this ISoilSampleProperties source, string state)
    => source.GetFirstStatusEntry(state)?.Date ?? new DateTime(0);

  /// <summary>
  /// Sorts by Date before taking the last entry, so the stored order of the log does not matter.
  /// For equal dates, the stable OrderBy keeps their list order, so the entry appended later by
  /// AddStatusHistory stays at the end.
  /// </summary>
  public static StatusHistoryEntry? GetMostRecentStatusEntry(this ISoilSampleProperties source, string state)
    => source.GetStatusHistory()
             .StatusHistory.Where(x => x.Status == state)
             .OrderBy(x => x.Date)
             .LastOrDefault();

  public static StatusHistoryEntry? GetFirstStatusEntry(this ISoilSampleProperties source, string state)
    => source.GetStatusHistory()
             .StatusHistory.Where(x => x.Status == state)
             .OrderBy(x => x.Date)
             .FirstOrDefault();

  public static DateTime GetImportedDate(this ISoilSampleProperties source)
    => new(source.ImportedDateTicks);

  /// <summary>
  /// Prefers a log object the source already holds through IWithStatusHistoryLog. Otherwise it
  /// parses the StatusHistory JSON, giving an empty log for a null or empty string. In the parsed
  /// case each call returns a new object, so changes to it are lost unless written back, as
  /// AddStatusHistory does.
  /// </summary>
  public static StatusHistoryLog GetStatusHistory(this ISoilSampleProperties source)
    => source switch
       {
         IWithStatusHistoryLog withStatus => withStatus.StatusHistoryLog,
         _ when string.IsNullOrEmpty(source.StatusHistory) => new StatusHistoryLog(),
         _ => GetStatusHistoryLog(source)
       };

  /// <summary>
  /// Falls back to an empty log when the JSON deserializes to null or raises JsonReaderException.
  /// Only that exception type is caught here.
  /// </summary>
  private static StatusHistoryLog GetStatusHistoryLog(ISoilSampleProperties source)
  {
    try
    {
      return JsonConvert.DeserializeObject<StatusHistoryLog>(source.StatusHistory) ?? new StatusHistoryLog();
    }
    catch (JsonReaderException)
    {
      return new StatusHistoryLog();
    }
  }

  public static void AddStatusHistory(this ISoilSampleProperties source, StatusHistoryEntry entry)
  {
    // Reads, appends, re-sorts by Date and re-serializes. After this call StatusHistory holds a
    // date-ordered log even if entries arrive out of order, such as a back-dated dt passed to
    // SetState.
    var log = source.GetStatusHistory();
    log.StatusHistory.Add(entry);
    log.StatusHistory = log.StatusHistory.OrderBy(x => x.Date)
                           .ToList();
    // The string is written back in every case, including when the log came from
    // IWithStatusHistoryLog.
    source.StatusHistory = JsonConvert.SerializeObject(log);
  }

  /// <summary>
  /// Splits a bitmask into its set machine flags. The loop visits only 1, 2, 4, 8 and 16 (32 fails
  /// bit &lt; 31), so higher bits are ignored. For example, 6 gives {2, 4} and 31 gives all five.
  /// </summary>
  private static HashSet<int> GetMachines(int value)
  {
    var machines = new HashSet<int>();
    for (var bit = 1; bit < 31; bit <<= 1)
    {
      if ((value & bit) != 0)
        machines.Add(bit);
    }

    return machines;
  }

  /// <summary>
  /// 31 is the mask with all five machine flags set. A machine value outside 1..30 is never
  /// included, and a current mask of 31 or more includes every valid value. Otherwise only
  /// single-flag values can match, since GetMachines returns powers of two: current 6 with machine
  /// 4 is true, but with machine 6 it is false.
  /// </summary>
  private static bool IsMachineIncluded(int current, int machine)
  {
    const int allMachines = 31;
    if (current <= 0 || machine <= 0 || machine >= allMachines)
      return false;

    if (current >= allMachines)
      return true;

    return GetMachines(current).Contains(machine);
  }

  public static bool IsMachineRedoing(this ISoilSampleProperties source, int machine)
    => IsMachineIncluded(source.RedoMachines, machine);

  public static bool IsMachineImported(this ISoilSampleProperties source, int machine)
    => IsMachineIncluded(source.MachinesImported, machine);

  public static HashSet<int> GetMachinesImportedSet(this ISoilSampleProperties source)
    => GetMachines(source.MachinesImported);

  public static HashSet<int> GetMachinesRedoingSet(this ISoilSampleProperties source)
    => GetMachines(source.RedoMachines);

  public static HashSet<int> GetPackageRequiredMachinesSet(this ISoilSampleProperties source)
    => GetMachines(source.GetPackageRequiredMachines());

  /// <summary>
  /// Maps each imported flag to a display name through MachineTypes.MachineName. The array follows
  /// HashSet enumeration order, which makes no ordering promise.
  /// </summary>
  public static string[] GetMachinesImportedNames(this ISoilSampleProperties source)
    => source.GetMachinesImportedSet()
             .Select(SwatConstants.TelveVexs.MachineTypes.MachineName)
             .ToArray();

  public static string[] GetMachinesRedoingNames(this ISoilSampleProperties source)
    => source.GetMachinesRedoingSet()
             .Select(SwatConstants.TelveVexs.MachineTypes.MachineName)
             .ToArray();

  /// <summary>
  /// Compares the masks as plain integers rather than flag by flag. With a Basic package (6), an
  /// imported value of 6 gives All, 2 gives Partial and 0 gives None. An unsupported package
  /// returns -1000, so any positive imported value counts as All.
  /// </summary>
  public static SoilSampleState.ReportedNutrientStates GetReportedNutrientState(this ISoilSampleProperties source)
  {
    var packageRequiredMachines = source.GetPackageRequiredMachines();
    if (source.MachinesImported > 0 && source.MachinesImported >= packageRequiredMachines)
      return SoilSampleState.ReportedNutrientStates.All;

    return source.MachinesImported > 0
             ? SoilSampleState.ReportedNutrientStates.Partial
             : SoilSampleState.ReportedNutrientStates.None;
  }

  /// <summary>
  /// Works out the state from stored fields alone, checking from the latest stage backwards so the
  /// furthest stage reached wins. The status history is not consulted.
  /// </summary>
  public static string GetState(this ISoilSampleProperties source)
  {
    var packageRequiredMachines   = source.GetPackageRequiredMachines();
    var hasReceivedAndPreparedAndBatched =
      source.ReceivedByLabTicks != 0 && source.PreparedByLabTicks != 0 && !string.IsNullOrEmpty(source.BatchID);
    // Requires an exact mask match. A Basic sample (6) with only machine 2 imported has 2 != 6 and
    // stays at "Lab Processing".
    var hasPackageMachinesImported = source.MachinesImported == packageRequiredMachines;
    // -1000 is the marker GetPackageRequiredMachines returns for package groups other than Basic
    // and Complete.
    var hasSupportedPackages       = packageRequiredMachines != -1000;

    // Imported ticks together with a non-empty SoilTestID mean results exist. This check and the
    // next two decide between processed and processing.
    if (source.ImportedDateTicks != 0 &&
        source.SoilTestID        != Guid.Empty &&
        hasPackageMachinesImported)
      return "Lab Processed";

    // For unsupported package groups no machine mask can match, so any import is treated as
    // finished.
    if (source.ImportedDateTicks != 0 &&
        source.SoilTestID        != Guid.Empty &&
        !hasSupportedPackages)
      return "Lab Processed";

    if (source.ImportedDateTicks != 0 &&
        source.SoilTestID        != Guid.Empty)
      return "Lab Processing";

    // Received ticks, prepared ticks and a batch ID are all needed. A batch ID without prep ticks
    // falls through to the checks below.
    if (hasReceivedAndPreparedAndBatched)
      return "Lab Batched";

    if (source.PreparedByLabTicks != 0)
      return "Lab Prepped";

    if (source.ReceivedByLabTicks != 0)
      return "Lab Received";

    if (source.SampledDateTicks != 0)
      return "Sample Taken";

    return "Not Sampled";
  }

  /// <summary>
  /// Turns the state string into a number through SampleStates.GetValue, so it depends on
  /// GetState's exact spellings.
  /// </summary>
  public static int GetStateAsSortableValue(this ISoilSampleProperties source)
    => SwatConstants.TelveVexs.SampleStates.GetValue(source.GetState());

  /// <summary>
  /// True from "Lab Batched" onward, as worked out by GetState.
  /// </summary>
  public static bool HasBeenBatched(this ISoilSampleProperties source)
    => source.GetState() switch
       {
         "Lab Batched" or "Lab Processing" or "Lab Processed" => true,
         _ => false
       };

  /// <summary>
  /// Returns the machine mask a package group needs: Basic needs flags 2 and 4 (6), and Complete
  /// needs all five flags (31). Any other group gives -1000, which GetState treats as unsupported.
  /// </summary>
  public static int GetPackageRequiredMachines(this ISoilSampleProperties source)
    => source.GetTelveVexPackageGroup() switch
       {
         "Basic" => 6,
         "Complete" => 31,
         _ => -1000
       };

  /// <summary>
  /// Applies a state transition. It stamps or clears the tick, batch, test and machine fields for
  /// the state, then appends one history entry with the same timestamp. Cases for earlier stages
  /// clear every later-stage field, so GetState reads back the requested state.
  /// </summary>
  public static void SetState(this ISoilSampleProperties target, SoilSampleState.ISoilSampleState state, DateTime? dt = null)
  {
    // NoOp states change no field and add no history entry.
    if (state is SoilSampleState.States.NoOpSampleState)
      return;

    // One timestamp, dt or UtcNow, is used for both the history entry and any tick field set
    // below, so they match exactly.
    var now = dt ?? DateTime.UtcNow;
    dt = now;
    var entry = state.ToStatusHistory();
    entry.Date = dt.Value;

    if (state is SoilSampleState.IWithReason withReason)
      entry.Reason = withReason.Reason;

    if (state is SoilSampleState.IWithTag withTag)
      entry.Tag = withTag.Tag;

    // An unrecognized state throws from the default branch before any assignment or
    // AddStatusHistory, so neither fields nor history change.
    switch (state)
    {
      // Leaves MachinesImported as it is and only clears the redo flags.
      case SoilSampleState.States.LabProcessedSampleState:
        target.ImportedDateTicks = dt.Value.Ticks;
        target.RedoMachines      = 0;
        break;

      case SoilSampleState.States.LabProcessingSampleState labProcessingState:
        target.ImportedDateTicks = dt.Value.Ticks;
        target.SoilTestID        = labProcessingState.SoilTestId;

        // These checks keep the masks from being double-counted. Adding 4 to an imported mask of 2
        // gives 6, while a repeat import of 4 leaves 6 alone because the flag is already present.
        // When the imported mask is already 31 or more, every machine reads as present and nothing
        // is added.
        if (!target.IsMachineImported(labProcessingState.TelveVexMachineValue))
          target.MachinesImported += labProcessingState.TelveVexMachineValue;

        // Clears the machine's redo flag only if it is set, so the subtraction never removes a
        // flag that is not there.
        if (target.IsMachineRedoing(labProcessingState.TelveVexMachineValue))
          target.RedoMachines -= labProcessingState.TelveVexMachineValue;

        break;

      // Mirrors the processing case by moving the failed machine's flag from the imported mask to
      // the redo mask. For example, imported 6 and redo 0 with machine 2 becomes imported 4 and
      // redo 2.
      case SoilSampleState.States.MachineAnalysisFailedSampleState failedState:
        if (target.IsMachineImported(failedState.TelveVexMachineValue))
          target.MachinesImported -= failedState.TelveVexMachineValue;

        if (!target.IsMachineRedoing(failedState.TelveVexMachineValue))
          target.RedoMachines += failedState.TelveVexMachineValue;

        break;

      // Undoes the batch and any imports but keeps the received and prepared ticks, so GetState
      // falls back to "Lab Prepped" or earlier.
      case SoilSampleState.States.LabBatchCancelledState:
        target.RedoMachines      = 0;
        target.SoilTestID        = Guid.Empty;
        target.MachinesImported  = 0;
        target.ImportedDateTicks = 0;
        target.BatchID           = string.Empty;
        // -1 is the "no batch number" value that GetTelveVexNumber rejects.
        target.BatchSampleNumber = -1;
        break;

      // Starting a batch clears earlier import results, so GetState reports "Lab Batched" as long
      // as the received and prepared ticks are set.
      case SoilSampleState.States.LabBatchedSampleState batchedState:
        target.RedoMachines      = 0;
        target.SoilTestID        = Guid.Empty;
        target.MachinesImported  = 0;
        target.ImportedDateTicks = 0;
        target.BatchID           = batchedState.BatchId;
        target.BatchSampleNumber = batchedState.BatchSampleNumber;
        break;

      // From here down, each stage clears all later-stage fields, and the "Un" states also zero
      // their own tick.
      case SoilSampleState.States.LabPreppedSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = dt.Value.Ticks;
        break;

      case SoilSampleState.States.LabUnpreppedSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = 0;
        break;

      case SoilSampleState.States.LabReceivedSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = 0;
        target.ReceivedByLabTicks = dt.Value.Ticks;
        break;

      case SoilSampleState.States.LabUnreceivedSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = 0;
        target.ReceivedByLabTicks = 0;
        break;

      case SoilSampleState.States.SampleTakenSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ReceivedByLabTicks = 0;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = 0;
        target.SampledDateTicks   = dt.Value.Ticks;
        break;

      case SoilSampleState.States.NotSampledSoilSampleState:
        target.RedoMachines       = 0;
        target.SoilTestID         = Guid.Empty;
        target.BatchID            = string.Empty;
        target.BatchSampleNumber  = -1;
        target.ReceivedByLabTicks = 0;
        target.ImportedDateTicks  = 0;
        target.MachinesImported   = 0;
        target.PreparedByLabTicks = 0;
        target.SampledDateTicks   = 0;
        break;

      default:
        throw new Exception("Sample State not recognized");
    }

    // Appended last, only after the field updates for a recognized state have run.
    target.AddStatusHistory(entry);
  }

  /// <summary>
  /// Returns all samples when they fit within the limit. Otherwise it keeps whole field/work-order
  /// groups, skipping any group that would push the total over. With limit 10 and groups of 6, 5
  /// and 3, the 6 is taken, the 5 is skipped (11 &gt; 10) and the 3 is taken, for 9 samples.
  /// </summary>
  public static List<ISoilSampleProperties> GetBatch(this IEnumerable<ISoilSampleProperties> target, int limit)
  {
    // The requested limit goes through SoilSampleRepositoryExtensions.SafeBatchSize before it is
    // compared with the count.
    limit = SoilSampleRepositoryExtensions.SafeBatchSize(limit);
    var soilSampleProperties = target.ToList();
    if (soilSampleProperties.Count <= limit)
      return soilSampleProperties;

    // A group larger than the limit is never returned, so the result can be empty even when the
    // input is not.
    return DropBatchGroups(soilSampleProperties.GetBatchGroups(), limit)
                .SelectMany(s => s.Value)
                .ToList();
  }

  /// <summary>
  /// Orders by package group rank, then higher Priority first, then samples of companies outside
  /// internalCompanyIDs before internal ones (0 sorts before 1), then by TelveVexUtil's sample name
  /// and depth keys.
  /// </summary>
  public static IEnumerable<ISoilSampleProperties> OrderForBatchSequencing(
    this IEnumerable<ISoilSampleProperties> target, HashSet<Guid> internalCompanyIDs)
    => target.OrderBy(x => TelveVexUtil.GetSortablePackageGroup(x.GetTelveVexPackageGroup()))
            .ThenByDescending(x => x.Priority)
            .ThenBy(x => internalCompanyIDs.Contains(x.CompanyID) ? 1 : 0)
            .ThenBy(x => TelveVexUtil.GetSortableSampleString(x.SampleName))
            .ThenBy(x => TelveVexUtil.GetSortableDepth(x.Depth));

  /// <summary>
  /// Groups samples by GetBatchGroupKey, and samples keep their input order within each list.
  /// </summary>
  public static Dictionary<string, List<ISoilSampleProperties>> GetBatchGroups(
    this IEnumerable<ISoilSampleProperties> target)
  {
    var toReturn = new Dictionary<string, List<ISoilSampleProperties>>();
    foreach (var sample in target)
    {
      var key = sample.GetBatchGroupKey();
      if (!toReturn.ContainsKey(key))
        toReturn.Add(key, []);

      toReturn[key]
       .Add(sample);
    }

    return toReturn;
  }

  /// <summary>
  /// Keys are TelveVex numbers, and two samples with the same batch and number throw. Any sample
  /// without a batch or batch number also throws, via GetTelveVexNumber.
  /// </summary>
  public static Dictionary<string, ISoilSampleProperties> GetBatchSampleLookUp(
    this IEnumerable<ISoilSampleProperties> target)
  {
    var toReturn = new Dictionary<string, ISoilSampleProperties>();
    foreach (var sample in target)
    {
      var sampleKey = sample.GetTelveVexNumber();

      // TryGetValue finds the earlier sample so the message can name both IDs, instead of Add
      // failing with a less specific error.
      if (toReturn.TryGetValue(sampleKey, out var duplicateSample))
        throw new Exception($"Sample {sample.SoilSampleID} and {duplicateSample.SoilSampleID} produce the same batch sample key {sampleKey}");

      toReturn.Add(sampleKey, sample);
    }

    return toReturn;
  }

  /// <summary>
  /// Builds the lab number as BatchID, a hyphen and BatchSampleNumber; for example, batch "B12"
  /// with number 7 gives "B12-7". An empty BatchID or the -1 number marker throws.
  /// </summary>
  public static string GetTelveVexNumber(this ISoilSampleProperties target)
  {
    if (string.IsNullOrEmpty(target.BatchID))
      throw new Exception("Sample not associated with a batch");

    return target.BatchSampleNumber != -1
             ? $"{target.BatchID}-{target.BatchSampleNumber}"
             : throw new Exception("Sample does not have a Batch Number");
  }

  /// <summary>
  /// Every sample sharing both FieldID and FieldWorkOrderSoilTestID gets the same key and so lands
  /// in one group.
  /// </summary>
  private static string GetBatchGroupKey(this ISoilSampleProperties sample)
    => $"{sample.FieldID}{PrivateDelimiter}{sample.FieldWorkOrderSoilTestID}";

  /// <summary>
  /// Reverses GetBatchGroupKey. Guid.Parse throws if a part is not a valid Guid, such as a key
  /// built some other way.
  /// </summary>
  public static (Guid FieldID, Guid FieldWorkOrderSoilTestID) GetBatchGroupValues(string key)
  {
    var splits = key.Split(PrivateDelimiter);
    return (Guid.Parse(splits[0]), Guid.Parse(splits[1]));
  }

  /// <summary>
  /// The package group depends on both Package and Lab, passed together to TelveVexUtil.
  /// </summary>
  public static string GetTelveVexPackageGroup(this ISoilSampleProperties sample)
    => TelveVexUtil.GetTelveVexPackageGroup(sample.Package, sample.Lab);

  public static double GetTelveVexDepthMagnitudeInInches(this ISoilSampleProperties source)
    => TelveVexUtil.GetTelveVexDepthMagnitudeInInches(source.Depth);

  /// <summary>
  /// Walks the groups once and keeps going after a skip, so a smaller later group can still fill
  /// space left by a skipped larger one.
  /// </summary>
  private static Dictionary<string, List<ISoilSampleProperties>> DropBatchGroups(
    Dictionary<string, List<ISoilSampleProperties>> target, int limit)
  {
    var runningTotal = 0;
    var toReturn     = new Dictionary<string, List<ISoilSampleProperties>>();
    foreach (var pair in target)
    {
      if (runningTotal + pair.Value.Count > limit)
        continue;

      runningTotal += pair.Value.Count;
      toReturn.Add(pair.Key, pair.Value);
    }

    return toReturn;
  }

  /// <summary>
  /// Builds a soil test with every result field blank, for imported TelveVex values to fill in.
  /// GetTelveVexNumber throws if the sample has not been batched.
  /// </summary>
  public static ISoilTestProperties ToInitTelveVexSoilTest(this ISoilSampleProperties source,
                                                          ISoilTestSampleNameProperties name, DateTime moment)
    => new SoilTest.SoilTest.SoilTestDto
       {
         SoilTestID = Guid.Empty,
         FieldID = source.FieldID,
         ImportDate = moment,
         ReportDate = moment,
         TestPackage = source.Package,
         SampleDepth = source.Depth,
         LabNumber = source.GetTelveVexNumber(),
         SampleID = source.SampleName,
         ImportPath = "TelveVex Path",
         ImportType = "TelveVex",
         ImportFileName = string.Empty,
         ImportIdentifier = string.Empty,
         ImportDescription = string.Empty,
         SoilTestSampleNameRaw = name.SampleName,
         SoilTestSampleNameID = name.SoilTestSampleNameID,
         SoilTestFieldAreaID = name.SoilTestFieldAreaID,
         ImportedByFarmContactID = Guid.Empty,
         GPSLocationID = Guid.Empty,
         SoilTestImportID = Guid.Empty,
         ZoneID = string.Empty,
         LayerID = string.Empty,
         VariableRatePrescriptionID = Guid.Empty,
         ReportNumber = string.Empty,
         UseForNYear = moment.Month <= 7 ? $"{moment.Year - 1}" : $"{moment.Year}",
         PercentOfField = 0,
         pH = string.Empty,
         Mn = string.Empty,
         NO3 = string.Empty,
         Cu = string.Empty,
         K = string.Empty,
         Cl = string.Empty,
         P = string.Empty,
         Salinity = string.Empty,
         B = string.Empty,
         Zn = string.Empty,
         Texture = string.Empty,
         S = string.Empty,
         OMPercent = string.Empty,
         NO3_0_12ppm = 0,
         BrayP1_ppm = string.Empty,
         Magnesium_ppm = string.Empty,
         Calcium_ppm = string.Empty,
         Iron_ppm = string.Empty,
         Aluminum_ppm = string.Empty,
         Na_ppm = string.Empty,
         P_SaturationPercent = string.Empty,
         Mg_Percent = string.Empty,
         Ca_Percent = string.Empty,
         H_Percent = string.Empty,
         Na_Percent = string.Empty,
         K_Percent = string.Empty,
         pH_Buffer = string.Empty,
         CEC = string.Empty,
         KperMg = string.Empty,
         NO3SubSoil = string.Empty,
         SalinitySubSoil = string.Empty,
         Bicarb = string.Empty,
         P_Olsen = string.Empty,
         P_MK = string.Empty,
         S_SubSoil_ppm = string.Empty,
         NO3_0_6 = string.Empty,
         NO3_6_24 = string.Empty,
         Total_N = string.Empty,
         VAST = string.Empty,
         SLAN = string.Empty,
         ExcessLime = string.Empty,
         PH_SubSoil = string.Empty,
         Solvita = string.Empty,
         H2O_Nitrate = string.Empty,
         H2O_Ammoniacal = string.Empty,
         CN_Ratio = string.Empty,
         Organic_N_WEON = string.Empty,
         Inorganic_N = string.Empty,
         MacWEON = string.Empty,
         WEOC = string.Empty,
         Total_Est_N_Release = string.Empty,
         Total_P_H3A = string.Empty,
         Inorganic_P_H3A = string.Empty,
         Organic_P_H3A = string.Empty,
         Available_P2O5 = string.Empty,
         K_H3A = string.Empty,
         Ca_H3A = string.Empty,
         Ca_Sat = string.Empty,
         Fe_H3A = string.Empty,
         Al_H3A = string.Empty,
         Fe_and_Al_Factor = string.Empty,
         CropStage = string.Empty,
         Acid_Sat = string.Empty,
         Ca_Colon_Mg = string.Empty,
         Ca_Plus_Mg_Over_K = string.Empty,
         Cl_ppm = string.Empty,
         Clay_Percent = string.Empty,
         Density = string.Empty,
         Exch_Acid_KCl = string.Empty,
         Mg_Colon_K = string.Empty,
         Mo_ppm = string.Empty,
         Na_Colon_K = string.Empty,
         S_ppm = string.Empty,
         S_SubSoil_lb = string.Empty,
         S_Value = string.Empty,
         Test_Units = string.Empty,
         Sand_Percent = string.Empty,
         Silt_Percent = string.Empty,
         Gravel_Percent = string.Empty,
         P_Percent_Rate = string.Empty,
         Al_Percent = string.Empty,
         Al_Percent_Rate = string.Empty,
         Gfi = string.Empty,
         P_Kelowna = string.Empty,
         P_Mehlich_3 = string.Empty,
         P_Mehlich_2 = string.Empty,
         Co = string.Empty,
         Cr = string.Empty,
         Ni = string.Empty,
         Pb = string.Empty,
         BrayP2_ppm = string.Empty,
         WETK = string.Empty,
         Silicon_Supplementary = string.Empty,
         Clay_MIR = string.Empty,
         OM_MIR = string.Empty,
         N_Category = string.Empty,
         N_Volatilization = string.Empty,
         Reserve_K = string.Empty,
         Yield_Target = string.Empty,
         Crop = string.Empty,
         Recommended_N = string.Empty,
         Recommended_P = string.Empty,
         Recommended_K = string.Empty,
         Recommended_Lime = string.Empty,
         Recommended_Lime_Type = string.Empty,
         Recommended_Zn = string.Empty,
         Recommended_S = string.Empty,
         Sampling_Date = string.Empty,
         PH_CaCl2 = string.Empty,
         Organic_Carbon = string.Empty,
         WalkleyBlackOrganicMatter_Percent = string.Empty,
         Texture2 = string.Empty,
         NH4 = string.Empty,
         P_Colwell = string.Empty,
         PBI_PCol = string.Empty,
         Ca_cmol = string.Empty,
         Mg_cmol = string.Empty,
         K_cmol = string.Empty,
         Na_cmol = string.Empty,
         GTRI = string.Empty,
         ECR = string.Empty,
         Exchangeable_Acidity = string.Empty,
         Exchangeable_Al = string.Empty,
         Exchangeable_H = string.Empty,
         ECE = string.Empty,
         TDS = string.Empty,
         Mn_Index = string.Empty,
         Zn_Index = string.Empty,
         TKN = string.Empty,
         SAR = string.Empty,
         Mg_Sat = string.Empty,
         Na_Sat = string.Empty,
         Excess_Lime_Rating = string.Empty,
         PH_Woodruff_Buffer = string.Empty,
         EC_Sat_Paste = string.Empty,
         KCL_Nitrate = string.Empty,
         KCL_Ammoniacal = string.Empty,
         Mg_H3A = string.Empty,
         SoilMoisture_Percent = string.Empty,
         Total_P_ppm = string.Empty,
         Total_Zn_ppm = string.Empty,
         Total_C_Percent = string.Empty,
         POX_C_ppm = string.Empty,
         PermanentWiltingPoint_Percent = string.Empty,
         Total_N_Percent = string.Empty,
         H3A_Nitrate_ppm = string.Empty,
         P_M3 = string.Empty,
         S_M3 = string.Empty,
         Al_M3 = string.Empty,
         B_M3 = string.Empty,
         Ca_M3 = string.Empty,
         Ca_MEQ = string.Empty,
         Cl_SubSoil = string.Empty,
         Cu_M3 = string.Empty,
         ExcessLime_SubSoil = string.Empty,
         Fe_M3 = string.Empty,
         Field_Capacity = string.Empty,
         H_MEQ = string.Empty,
         H2O_Ammoniacal_SubSoil = string.Empty,
         H2O_Ammoniacal_d3 = string.Empty,
         IcP_P_M3 = string.Empty,
         K_M3 = string.Empty,
         K_MEQ = string.Empty,
         Mg_M3 = string.Empty,
         Mg_MEQ = string.Empty,
         Mn_M3 = string.Empty,
         N_Mineralizable = string.Empty,
         Na_H3A = string.Empty,
         Na_M3 = string.Empty,
         Na_MEQ = string.Empty,
         NO3_0_24in = string.Empty,
         NO3_24in_below = string.Empty,
         NO3_d3 = string.Empty,
         NO3_d4 = string.Empty,
         S_H3A = string.Empty,
         Zn_M3 = string.Empty,
         PH_Buffer_Sikora_2 = string.Empty,
         pH_KCL = string.Empty,
         pH_1To5Water = string.Empty,
         T_Value = string.Empty,
         Al_Sat_Percent = string.Empty,
         Al_cmol = string.Empty,
         S_KCL_ppm = string.Empty,
         S_MCP_ppm = string.Empty,
         Carbonate_Percent = string.Empty,
         P_Environmental_Risk_Index = string.Empty,
         Grass_Tetany_Risk_Index = string.Empty,
         SoilColour = string.Empty,
         K_Colwell = string.Empty,
         Ca_MEQ_SatPaste = string.Empty,
         K_MEQ_SatPaste = string.Empty,
         Mg_MEQ_SatPaste = string.Empty,
         Na_MEQ_SatPaste = string.Empty,
         Total_Iron = string.Empty,
         Total_Aluminum = string.Empty,
         Total_Sodium = string.Empty,
         Calcium_pH_Corrected_ppm = string.Empty,
         CEC_pH_Corrected = string.Empty,
         BaseSaturation = string.Empty,
         BaseSaturation_pH_Corrected = string.Empty,
         P_BSES = string.Empty,
         Si_BSES = string.Empty
       };
}
