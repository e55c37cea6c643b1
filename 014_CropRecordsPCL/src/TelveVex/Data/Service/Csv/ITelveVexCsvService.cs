using CsvHelper.Configuration;

namespace CropRecordsPCL.TelveVex.Data.Service.Csv;

/// <summary>
/// Writes records to CSV using an explicit class map.
/// </summary>
public interface ITelveVexCsvService
{
    /// <summary>
    /// Writes a list of objects to CSV format. You may specify whether the stream should stay open after the method.
    /// </summary>
    /// <param name="targets">Data to write.</param>
    /// <param name="mapper">Mapping of values.</param>
    /// <param name="leaveOpen">Indicates whether the stream should remain open after this operation. If true the stream position
    /// will be set to position 0</param>
    /// <typeparam name="T">Type of the target list&lt;T&gt;</typeparam>
    /// <returns>A MemoryStream Containing a CSV formatted file</returns>
    Task<MemoryStream> Write<T>(T[] targets, ClassMap<T> mapper, bool leaveOpen = false);
}
