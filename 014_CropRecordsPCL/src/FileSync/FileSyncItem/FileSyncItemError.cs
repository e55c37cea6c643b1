/*
 * An exception type carrying a required message and a log severity that defaults to Warning.
 */
using Microsoft.Extensions.Logging;
using System;

namespace CropRecordsPCL.FileSync.FileSyncItem
{
	public class FileSyncItemError :Exception
	{
		public required string Message { get; init; }

		public LogLevel Severity { get; init; } = LogLevel.Warning;
	}
}
