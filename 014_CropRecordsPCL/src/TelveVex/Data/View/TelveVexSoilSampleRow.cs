/*
 * Wraps one soil sample as a view row. The farm and field names stay "Unknown" unless the details
 * constructor supplies them. Each status property calls its Sample method the first time it is
 * read and caches the result in a nullable backing field, so later reads return that first value.
 */
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsPCL.TelveVex.Data.View;

public sealed class TelveVexSoilSampleRow
{
    /// <summary>
    /// Initializes the view row with a sample.
    /// </summary>
    /// <param name="sample">Sample</param>
    public TelveVexSoilSampleRow(ISoilSampleProperties sample)
    {
        // This constructor wraps the sample in a new DTO; the other one reuses the DTO it is
        // given.
        Sample = new SoilSampleWithHistoryDto(sample);
    }

    /// <summary>
    /// Initializes the view row with a sample and farm and field names.
    /// </summary>
    /// <param name="sample">Sample</param>
    public TelveVexSoilSampleRow(SoilSampleWithFieldDetailsDto sample)
    {
        FarmName = sample.FarmName;
        FieldName = sample.FieldName;
        Sample = sample.SoilSample;
    }

    /// <summary>
    /// Because of the init accessor, an object initializer can replace Sample after the constructor
    /// runs. The caches are empty until the first read, so they use the replaced sample.
    /// </summary>
    public SoilSampleWithHistoryDto Sample { get; init; }
    public string FarmName { get; } = "Unknown";
    public string FieldName { get; } = "Unknown";

    private string _state;
    /// <summary>
    /// If GetState returns null, nothing is cached and the method runs again on every read.
    /// </summary>
    public string State => _state ??= Sample.GetState();

    private string _testPackage;
    public string TestPackage => _testPackage ??= Sample.GetTelveVexPackageGroup();

    private DateTime? _sampledOn;
    /// <summary>
    /// The DateTime? fields let any returned DateTime, including default, count as cached after the
    /// first call.
    /// </summary>
    public DateTime SampledOn => _sampledOn ??= Sample.GetSampledDate();

    private DateTime? _receivedOn;
    public DateTime ReceivedOn => _receivedOn ??= Sample.GetReceivedDate();

    private DateTime? _preppedOn;
    public DateTime PreppedOn => _preppedOn ??= Sample.GetPreppedDate();

    private DateTime? _batchedOn;
    /// <summary>
    /// The batched date uses the latest "Lab Batched" status, while ProcessingStartedOn uses the
    /// first "Lab Processing" status.
    /// </summary>
    public DateTime BatchedOn => _batchedOn ??= Sample.GetMostRecentStatusDate("Lab Batched");

    private DateTime? _processingStartedOn;
    public DateTime ProcessingStartedOn => _processingStartedOn ??= Sample.GetFirstStatusDate("Lab Processing");

    private DateTime? _completedOn;
    public DateTime CompletedOn => _completedOn ??= Sample.GetCompletionDate();
}
