/*
 * Result envelope that SimpleServerRequest fills for callers: Success, the error text, the decoded
 * Result and named millisecond timings. ErrorMessage starts empty and the timing list starts
 * non-null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CropRecordsPCL.ServerConnection
{
	public class SRServerRequestResult<ResultType>
	{
		public bool Success { get; set; }
		public string ErrorMessage { get; set; } = "";
		public ResultType Result { get; set; }
		public List<SRServerRequestResultTiming> DiagnosticTimingData { get; set; } = new List<SRServerRequestResultTiming>();
	}

	public class SRServerRequestResultTiming
	{
		public double ElapsedMilliseconds { get; set; }

		public string Description { get; set; } = "";
	}
}
