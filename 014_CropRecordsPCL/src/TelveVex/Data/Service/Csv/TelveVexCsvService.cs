/*
 * Writes an array of records as CSV into a new MemoryStream through CsvHelper, using the given
 * class map and the invariant culture. When leaveOpen is true the stream is rewound so the caller
 * can read it; otherwise the stream it returns is already disposed.
 */
using System.Globalization;
using CropRecordsPCL.TelveVex.Data.Attribute;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace CropRecordsPCL.TelveVex.Data.Service.Csv;

[TelveVexService(ServiceLifetime.Singleton)]
public class TelveVexCsvService : ITelveVexCsvService
{
    /// <summary>
    /// Because this is a property, each call builds a new configuration, so no writer state is
    /// shared between calls.
    /// </summary>
    private static CsvConfiguration DefaultCsvConfig => new CsvConfiguration(CultureInfo.InvariantCulture)
    {
        HasHeaderRecord = true,
        PrepareHeaderForMatch = args => args.Header.ToLower(),
        HeaderValidated = null,
        MissingFieldFound = null
    };

    public async Task<MemoryStream> Write<T>(T[] targets, ClassMap<T> mapper, bool leaveOpen = false)
    {
        var stream = new MemoryStream();
        // An empty array writes nothing, not even a header row.
        if (!targets.Any())
        {
            if (!leaveOpen)
            {
                await stream.DisposeAsync();
            }

            return stream;
        }

        // The writer leaves the MemoryStream open when it is disposed, and the end of this block
        // flushes the CSV text into the stream before the seek below.
        await using (var writer = new StreamWriter(stream, null, -1, true))
        {
            await using var csv = new CsvWriter(writer, DefaultCsvConfig);

            // We MUST register the class map or our mapping will be ignored
            csv.Context.RegisterClassMap(mapper);
            csv.WriteHeader<T>();
            await csv.NextRecordAsync();
            await csv.WriteRecordsAsync(targets);
        }

        if (leaveOpen)
        {
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        await stream.DisposeAsync();
        return stream;
    }
}
