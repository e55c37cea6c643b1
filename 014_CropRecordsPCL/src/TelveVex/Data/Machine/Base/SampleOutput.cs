/*
 * Base row for machine CSV output, identified by batch, sample number and sample name.
 * SampleOutputMap binds those three properties to fixed column names through CsvHelper and
 * validates each raw field before conversion. A failed check throws ValidationException with the
 * column and the offending value in the message.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using ValueOf;

namespace CropRecordsPCL.TelveVex.Data.Machine.Base;

public class SampleOutput
{
    /// <summary>
    /// Column names shared with the map below; renaming one changes which CSV header is read.
    /// </summary>
    public const string BatchIdCol = "batch_id";
    public const string BatchSampleNumberCol = "batch_sample_number";
    public const string SampleNameCol     = "sample";

    public string BatchId { get; set; } = string.Empty;
    public string SampleName { get; set; } = string.Empty;
    public int    BatchSampleNumber { get; set; }

    /// <summary>
    /// Joins batch and number with a hyphen; for example, BatchId B7 with number 3 gives B7-3.
    /// </summary>
    public string BatchSampleKey => $"{BatchId}-{BatchSampleNumber}";
}

/// <summary>
/// T is constrained to SampleOutput, so maps for derived rows inherit these three column bindings.
/// </summary>
public class SampleOutputMap<T> : CsvHelper.Configuration.ClassMap<T>  where T : SampleOutput
{
    /// <summary>
    /// Protected, so the map is used through a subclass that calls this constructor.
    /// </summary>
    protected SampleOutputMap()
    {
        // The true argument is CsvHelper's useExistingMap. An empty batch_id is rejected by
        // throwing rather than by returning false.
        Map(m => m.BatchId, true).Name(SampleOutput.BatchIdCol).Validate(x =>
                                                                         {
                                                                             if (string.IsNullOrEmpty(x.Field))
                                                                             {
                                                                                 throw new ValidationException("Missing batch_id value");
                                                                             }

                                                                             return true;
                                                                         });

        Map(m => m.BatchSampleNumber, true).Name(SampleOutput.BatchSampleNumberCol).Validate(x =>
                                                                                             {
                                                                                                 // Text that int.TryParse rejects, such as abc,
                                                                                                 // throws the not-a-number message. A parsed 0 or
                                                                                                 // negative value throws the invalid message, so
                                                                                                 // numbering starts at 1.
                                                                                                 if (!int.TryParse(x.Field, out int v))
                                                                                                 {
                                                                                                     throw new ValidationException("batch_sample_number value is not a number: " + x.Field);
                                                                                                 }

                                                                                                 if (v <= 0)
                                                                                                 {
                                                                                                     throw new ValidationException("Invalid batch_sample_number value: " + x.Field);
                                                                                                 }

                                                                                                 return true;
                                                                                             });

        Map(m => m.SampleName, true).Name(SampleOutput.SampleNameCol).Validate(x =>
                                                                               {
                                                                                   // An empty sample name is rejected by throwing, the
                                                                                   // same way as an empty batch_id.
                                                                                   if (string.IsNullOrEmpty(x.Field))
                                                                                   {
                                                                                       throw new ValidationException("sample value cannot be empty");
                                                                                   }

                                                                                   return true;
                                                                               });
    }
}
