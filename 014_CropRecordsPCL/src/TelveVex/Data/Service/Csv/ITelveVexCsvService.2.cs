using CropRecordsPCL.TelveVex.Data.Attribute;
using CsvHelper.Configuration;
using System.IO;
using System.Threading.Tasks;

namespace CropRecordsPCL.TelveVex.Data.Service.Csv
{
	/// <summary>
	/// Marked with the TelveVex service attribute.
	/// </summary>
	[TelveVexServiceInterface]
	public interface ITelveVexCsvService
	{
		/// <summary>
		/// Writes rows to CSV in memory through a CsvHelper class map; leaveOpen chooses whether
		/// the writer leaves the stream open.
		/// </summary>
		Task<MemoryStream> Write<T>(T[] targets, ClassMap<T> mapper, bool leaveOpen = false);
	}
}
