using System.Globalization;
using System.Net;
using CropRecordsPCL.Models;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CsvHelper;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Parser;

/// <summary>
/// Reads lab machine CSV exports into SampleOutput results.
/// </summary>
public static class TelveVexMachineDataParser
{
    private const string BatchPrefix = "#";

    private static readonly CsvConfiguration CsvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
    {
        HasHeaderRecord = true,
        PrepareHeaderForMatch = args => args.Header.ToLower(),
        HeaderValidated = null,
        MissingFieldFound = args =>
        {
            var headers = string.Join(", ", args.HeaderNames ?? []);
            throw new CsvHelper.MissingFieldException(args.Context, $"Missing Column(s): {headers}");
        }
    };

    /// <summary>
    /// Checks are case-sensitive and run in order, so the first matching fragment wins. A name
    /// containing both "skalar" and another key maps to "skalar".
    /// </summary>
    public static string MachineTypeFromFileName(string fileName)
    {
        // Use the skalar n2 parser for skalar n2 and skalar urea
        if (fileName.Contains("skalar"))
        {
            return "skalar";
        }

        //Use icp parser for bray P1 and bray P2
        if (fileName.Contains("fisher-icp"))
        {
            return "fisher-icp";
        }

        //To use the nitrate parser for nitrate-n
        if (fileName.Contains("fisher-gallery-nitrate"))
        {
            return "fisher-gallery-nitrate";
        }

        //To use the non-phosphorous soil texture slurry parser for soil texture, no-p does not get CEC or OM
        if (fileName.Contains("soil-oven"))
        {
            return "soil-oven";
        }

        if (fileName.Contains("fisher-gallery-cl"))
        {
            return "fisher-gallery-cl";
        }

        return "unknown-machine";
    }

    /// <summary>
    /// Parses a CSV export from a TelveVex machine into a list of sample outputs of the specified type.
    /// </summary>
    /// <typeparam name="T">Any sample output model that inherits from <see cref="SampleOutput"/></typeparam>
    /// <param name="csvStream">Readable CSV Stream</param>
    /// <param name="map">Any Class Map for a CSV file where T= <see cref="SampleOutput"/></param>
    /// <returns></returns>
    public static async Task<Result<T[]>> Parse<T>(Stream csvStream, ClassMap<T> map)
        where T : SampleOutput
    {
        // Disposing the reader also closes the caller's stream.
        using var reader = new StreamReader(csvStream);
        using var csv = new CsvReader(reader, CsvConfig);
        csv.Context.RegisterClassMap(map);
        try
        {
            var results = new List<T>();
            await foreach (var data in csv.GetRecordsAsync<T>())
            {
                // Batch ids are stored without the "#" prefix. A null BatchId throws and becomes a
                // parse failure.
                data.BatchId = DropOptionalBatchPrefix(data.BatchId);
                results.Add(data);
            }

            return ResultFactory.Success(results.ToArray(), HttpStatusCode.OK, string.Empty)!;
        }
        catch (CsvHelper.MissingFieldException exception)
        {
            // This keeps only the first line of the CsvHelper message. If the message has no
            // newline, IndexOf returns -1 and Substring throws.
            var endIndex = exception.Message.IndexOf("\n", StringComparison.Ordinal);
            var error = exception.Message.Substring(0, endIndex);
            return FailedResult<T>([
                "Required columns were missing when parsing", error
            ]);
        }
        catch (Exception e)
        {
            return FailedResult<T>(["Failed to parse CSV file,", e.Message]);
        }
    }

    private static Result<T[]> FailedResult<T>(string[] errors)
    {
        return new Result<T[]>()
        {
            Data = Array.Empty<T>(),
            Errors = errors,
            AdditionalDetails = string.Empty,
            Status = HttpStatusCode.BadRequest
        };
    }

    //SW-380: Drop the prefix that we use in all of our internal batches, it is not actually in the CSV.
    public static string DropOptionalBatchPrefix(string batchId)
    {
        // Only one leading "#" is removed.
        if (batchId.StartsWith(BatchPrefix))
        {
            return batchId.Substring(BatchPrefix.Length);
        }

        return batchId;
    }

    //SW-380: This is mainly for displaying the provided batch id to TelveVex admins, we want to keep the same formatting we are used to.
    public static string AddOptionalBatchPrefix(string batchId)
    {
        // Null or empty input gives an empty string, and the prefix is never doubled.
        if (string.IsNullOrEmpty(batchId))
        {
            return string.Empty;
        }

        var hasPrefix = batchId.StartsWith(BatchPrefix);
        return hasPrefix ? batchId : BatchPrefix + batchId;
    }

    /// <summary>
    /// The machine writes -999 for values that can be ignored. It is compared with a tolerance of
    /// 1e-6 rather than with exact equality.
    /// </summary>
    public static bool IsIgnorableMachineValue(double value)
    {
        return Math.Abs(value - -999d) <= 1.0E-06;
    }
}
