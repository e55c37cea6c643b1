using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.Formats
{
	/// <summary>
	/// Utility methods for parsing and comparing CSV column headers.
	/// </summary>
	public static class CsvParsingHelper
	{
		/// <summary>
		/// Split a CSV line into individual column headers, handling quoted
		/// and multi-line content (headers often include line breaks within cells).
		/// Strips leading/trailing whitespace and removes surrounding quotes.
		/// </summary>
		public static List<string> SplitColumnHeaders(string line)
		{
			// The split happens on a comma only when an even number of quotes follows it, i.e.
			// outside quotes. A cell with an unbalanced quote splits wrongly. Line breaks inside
			// cells only survive if the caller passed the whole record as one line.
			return [.. System.Text.RegularExpressions.Regex.Split(line, @",(?=(?:[^""]*""[^""]*"")*[^""]*$)")
				.Select(p => p.Trim().RemoveQuotes())];
		}
	}
}
