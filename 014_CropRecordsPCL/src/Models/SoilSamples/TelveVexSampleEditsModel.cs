/*
 * Holds user edits to one sample: depth, package, priority, lab removal, received and prepared
 * dates, and per-machine overrides. Apply writes these edits back to the sample. The copying
 * constructor loads current values, turns zero ticks into null, and reads batched and completion
 * dates that remain read-only bounds for validation. Apply copies the plain fields, stops for "Not
 * Sampled" samples, then updates received, prepared and analysis in that order, because each
 * step's state check can depend on the state the previous step left. The attributes chain the
 * dates: sampled, received, prepared, batched, overrides, completed.
 */
using System.Text.Json.Serialization;
using CropRecordsPCL.FormValidation;
using System.ComponentModel.DataAnnotations;
using CropRecordsPCL.Models.SoilSamples.MachineSampleState;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;
using CropRecordsPCL.Models.Login.UserData;

namespace CropRecordsPCL.Models.SoilSamples;

public record TelveVexSampleEditsModel
{
    /// <summary>
    /// Default reason for new overrides, and the reason written on history entries for manual
    /// received or prepared corrections.
    /// </summary>
    public const string ManualUpdateReason = "TELVEVEX manual update";

    /// <summary>
    /// JsonIgnore keeps the source DTO out of serialized output. Only the copying constructor sets
    /// it.
    /// </summary>
    [JsonIgnore] public SoilSampleWithHistoryDto? Source { get; set; }

    [ValidSampleDepthString("in")] public string Depth { get; set; } = string.Empty;

    [Required] public string Package { get; set; } = string.Empty;

    [Range(0, 1000)] public int Priority { get; set; } = 0;

    public bool RemoveLab { get; set; } = false;

    /// <summary>
    /// Overrides must fall between BatchedByLabDate and CompletedOnDate, which are named with
    /// nameof so that renames stay in sync.
    /// </summary>
    [MachineSampleState.MachineSampleStatesValidator(nameof(BatchedByLabDate), nameof(CompletedOnDate),
        "Each override must be on or after batch by lab date", "Each override must be on or before completed date")]
    public MachineSampleState.MachineSampleStateDto[] MachineOverrides { get; set; } = Array.Empty<MachineSampleStateDto>();

    private DateTime? _receivedByLabDate = null;

    [InDateRangeValidator(nameof(SampledOnDate), nameof(PreparedByLabDate), "Must be on or after sample date",
        "Must be on or before prepared by lab date")]
    public DateTime? ReceivedByLabDate
    {
        get => _receivedByLabDate;
        // Keeps the value's date but borrows the time of day from SampledOnDate when it is known.
        // For example, a value on day D at 00:00 with a sample time of 14:30 is stored as day D at
        // 14:30.
        set
        {
            if (value == null)
            {
                _receivedByLabDate = null;
                return;
            }

            var useTime = (SampledOnDate == null ? value.Value.TimeOfDay : SampledOnDate.Value.TimeOfDay);
            var dateOnly = value.Value.Date;
            _receivedByLabDate = dateOnly.Add(useTime);
        }
    }

    private DateTime? _preparedByLabDate = null;

    [InDateRangeValidator(nameof(ReceivedByLabDate), nameof(BatchedByLabDate), "Must be on or after sample received by lab date",
        "Must be on or before batched date")]
    public DateTime? PreparedByLabDate
    {
        get => _preparedByLabDate;
        // Borrows the time of day from ReceivedByLabDate, which has already taken the sample's
        // time, so all three dates share one time of day whenever the earlier dates are set.
        set
        {
            if (value == null)
            {
                _preparedByLabDate = null;
                return;
            }

            var useTime = (ReceivedByLabDate == null ? value.Value.TimeOfDay : ReceivedByLabDate.Value.TimeOfDay);
            var dateOnly = value.Value.Date;
            _preparedByLabDate = dateOnly.Add(useTime);
        }
    }

    /// <summary>
    /// These get-only dates are assigned only in the copying constructor and stay null when the
    /// parameterless constructor is used.
    /// </summary>
    public DateTime? SampledOnDate { get; } = null;

    public DateTime? BatchedByLabDate { get; } = null;

    public DateTime? CompletedOnDate { get; } = null;

    public TelveVexSampleEditsModel()
    {
    }

    public TelveVexSampleEditsModel(SoilSampleWithHistoryDto dto)
    {
        Source = dto;
        Depth = dto.Depth;
        Package = dto.Package;
        Priority = dto.Priority;
        // Zero ticks means unset; any other tick value is read as UTC.
        SampledOnDate = dto.SampledDateTicks == 0 ? null : new DateTime(dto.SampledDateTicks, DateTimeKind.Utc);
        // The batched date comes from the most recent "Lab Batched" history entry, or null if
        // there is none.
        var batchedEntry = dto.GetMostRecentStatusEntry("Lab Batched");
        BatchedByLabDate = batchedEntry?.Date;
        // Order matters here. SampledOnDate must be assigned before this line, and this line
        // before the prepared date, so each setter can borrow the earlier time of day.
        ReceivedByLabDate = dto.ReceivedByLabTicks == 0 ? null : new DateTime(dto.ReceivedByLabTicks, DateTimeKind.Utc);
        PreparedByLabDate = dto.PreparedByLabTicks == 0 ? null : new DateTime(dto.PreparedByLabTicks, DateTimeKind.Utc);
        var completion = dto.GetCompletionDate();
        CompletedOnDate = completion.Ticks == 0 ? null : completion;
    }

    public void Apply(
        ISoilSampleProperties target,
        IUserProperties updater,
        ISoilTestProperties? test = null)
    {
        // Plain fields are copied before any state check, so they apply even to not-sampled
        // samples.
        target.Priority = Priority;
        target.Package = Package;
        target.Depth = Depth;

        if (RemoveLab)
            target.Lab = string.Empty;

        var currentState = target.GetState();
        // A not-sampled sample gets no date, machine or test updates.
        if (currentState == "Not Sampled")
            return;


        UpdateReceived(target, updater);
        UpdatePrepared(target, updater);
        UpdateAnalysis(target, test, updater);

        if (test == null)
            return;

        test.SampleDepth = Depth;
        test.TestPackage = Package;
    }

    private void UpdateReceived(ISoilSampleProperties target, IUserProperties updater)
    {
        if (!ReceivedByLabDate.HasValue)
            return;

        var currentState = target.GetState();
        var toState = new LabReceivedSampleState
        {
            SoilSampleId = target.SoilSampleID,
            StateChangerUserId = updater.UserID
        };

        // From Sample Taken this is a real transition, dated at the received date. In any other
        // state only the recorded date is corrected.
        if (currentState == "Sample Taken")
        {
            target.SetState(toState, ReceivedByLabDate.Value);
            return;
        }

        var diffTicks = Math.Abs(ReceivedByLabDate.Value.Ticks - target.ReceivedByLabTicks);
        // For example, a stored time of 10:00:00 and a new time of 10:00:30 differ by 30 seconds
        // and are skipped. A new time of 10:02:00 differs by 120 seconds and is recorded.
        if (diffTicks < TimeSpan.FromSeconds(59).Ticks)
            // times are about the same, no need to update
            return;

        var stateHistory = toState.ToStatusHistory();
        // Replaces the local time set by ToStatusHistory with UTC.
        stateHistory.Date = DateTime.UtcNow;
        stateHistory.Reason = ManualUpdateReason;
        target.AddStatusHistory(stateHistory);
        target.ReceivedByLabTicks = ReceivedByLabDate.Value.Ticks;
    }


    private void UpdatePrepared(ISoilSampleProperties target, IUserProperties updater)
    {
        if (!PreparedByLabDate.HasValue)
            return;

        var currentState = target.GetState();
        var toState = new LabPreppedSampleState
        {
            SoilSampleId = target.SoilSampleID,
            StateChangerUserId = updater.UserID
        };

        // Mirrors UpdateReceived. The Lab Received state checked here may have just been set by
        // UpdateReceived.
        if (currentState == "Lab Received")
        {
            target.SetState(toState, PreparedByLabDate.Value);
            return;
        }

        var diffTicks = Math.Abs(PreparedByLabDate.Value.Ticks - target.PreparedByLabTicks);
        if (diffTicks < TimeSpan.FromSeconds(59).Ticks)
            // times are about the same, no need to update
            return;

        var stateHistory = toState.ToStatusHistory();
        stateHistory.Date = DateTime.UtcNow;
        stateHistory.Reason = ManualUpdateReason;
        target.AddStatusHistory(stateHistory);
        target.PreparedByLabTicks = PreparedByLabDate.Value.Ticks;
    }

    private void UpdateAnalysis(ISoilSampleProperties target, ISoilTestProperties? test, IUserProperties updater)
    {
        // With no overrides, neither processing states nor the completion state are added.
        if (!MachineOverrides.Any())
            return;

        // Sorting ascending sets the states chronologically; entries with null dates sort first.
        var machines = MachineOverrides.OrderBy(mo => mo.ImportDate);
        var requiredMachines = target.GetPackageRequiredMachines();

        foreach (var machine in machines)
        {
            // The initializer assigns TelveVexMachineValue before Reason, so a blank override
            // reason defaults to this machine's name.
            var toState = new LabProcessingSampleState
            {
                SoilSampleId = target.SoilSampleID,
                StateChangerUserId = updater.UserID,
                TelveVexMachineValue = machine.MachineValue,
                SoilTestId = test?.SoilTestID ?? Guid.Empty,
                Reason = machine.Reason
            };

            target.SetState(toState, machine.ImportDate);
        }

        // The completion state is added only when MachinesImported exactly equals the required
        // machines read before the loop.
        if (target.MachinesImported != requiredMachines)
            return;

        // ensure final state if needed
        var date = MachineOverrides.Max(mo => mo.ImportDate) ?? DateTime.UtcNow;
        // The completion date is the latest override import date, or the current UTC time if every
        // override date is null.
        var completed = new LabProcessedSampleState
        {
            SoilSampleId = target.SoilSampleID,
            StateChangerUserId = updater.UserID
        };
        target.SetState(completed, date);
    }
}
