/*
 * Describes how TelveVexSoilSampleRow objects are written as CSV columns. Each Map names a header,
 * and the running arrayIndex gives every column a fixed position in the order the Map calls
 * appear. Most values are taken straight from the row or its Sample. The batch id goes through
 * PrefixBatch, and the tracking dates go through GetDateString.
 */
using System;
using CropRecordsPCL.Helper;
using CropRecordsPCL.TelveVex.Data.Parser;
using CropRecordsPCL.TelveVex.Data.View;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using System.Linq;

namespace CropRecordsPCL.TelveVex.Data.OutputMap
{
	public sealed class SoilSampleTableOutputMap : ClassMap<TelveVexSoilSampleRow>
	{
		/// <summary>
		/// These are the header texts. ID and Sampled share the value "sample", so the sample-name
		/// column and the sampled-on date column carry the same header and are told apart only by
		/// position.
		/// </summary>
		public const string BatchID = "batch_id";
		public const string BatchSampleNumber = "batch_sample_number";
		public const string Sampled = "sample";
		public const string Received = "received";
		public const string Prepped = "prepped";
		public const string Batched = "batched";
		public const string ProcessingStarted = "processing";
		public const string MachinesImported = "machines_imported";
		public const string Completed = "completed";
		public const string Status = "status";
		public const string ID = "sample";
		public const string Depth = "depth";
		public const string Priority = "priority";
		public const string TestPackage = "test_package";
		public const string LogisticsPackage = "logistics_package";
		public const string Notes = "notes";

		public SoilSampleTableOutputMap ()
		{
			// The index is incremented after each use, so the first column gets 0 and each later
			// Map gets the next index. Inserting a Map therefore shifts every column after it, and
			// the -1 end index keeps each member to a single column.
			var arrayIndex = 0;
			Map( m => m.Sample.SampleName )
				.Name( ID )
				.Index( arrayIndex++, -1 );

			Map( m => m.State )
				.Name( Status )
				.Index( arrayIndex++, -1 );

			Map( m => m.TestPackage )
				.Name( TestPackage )
				.Index( arrayIndex++, -1 );

			Map( m => m.Sample.Package )
				.Name( LogisticsPackage )
				.Index( arrayIndex++, -1 );

			Map( m => m.Sample.Depth )
				.Name( Depth )
				.Index( arrayIndex++, -1 );

			Map( m => m.Sample.Priority )
				.Name( Priority )
				.Index( arrayIndex++, -1 );

			// =========================================
			// Batch and Lab Number
			// =========================================

			Map( m => m.Sample.BatchID )
				.Name( BatchID )
				.Convert( x => PrefixBatch( x.Value ) )
				.Index( arrayIndex++, -1 );

			Map( m => m.Sample.BatchSampleNumber )
				.Name( BatchSampleNumber )
				.Index( arrayIndex++, -1 );

			// =========================================
			// Tracking Dates
			// =========================================

			Map( m => m.SampledOn )
				.Name( Sampled )
				.Convert( args => GetDateString( args.Value.SampledOn ) )
				.Index( arrayIndex++, -1 );

			Map( m => m.ReceivedOn )
				.Name( Received )
				.Convert( args => GetDateString( args.Value.ReceivedOn ) )
				.Index( arrayIndex++, -1 );

			Map( m => m.PreppedOn )
				.Name( Prepped )
				.Convert( args => GetDateString( args.Value.PreppedOn ) )
				.Index( arrayIndex++, -1 );

			Map( m => m.BatchedOn )
				.Name( Batched )
				.Convert( args => GetDateString( args.Value.BatchedOn ) )
				.Index( arrayIndex++, -1 );

			Map( m => m.ProcessingStartedOn )
				.Name( ProcessingStarted )
				.Convert( args => GetDateString( args.Value.ProcessingStartedOn ) )
				.Index( arrayIndex++, -1 );

			// MachinesImported sits between the processing and completed dates, so its column
			// falls between those two date columns in the output.
			Map( m => m.Sample.MachinesImported )
				.Name( MachinesImported )
				.Index( arrayIndex++, -1 );

			Map( m => m.CompletedOn )
				.Name( Completed )
				.Convert( args => GetDateString( args.Value.CompletedOn ) )
				.Index( arrayIndex++, -1 );

			// =========================================
			// Others
			// =========================================

			Map( m => m.Sample.Notes )
				.Name( Notes )
				.Index( arrayIndex++, -1 );
		}

		/// <summary>
		/// Formats the date as an abbreviated month, a day without a leading zero and a four-digit
		/// year, through the ToEmptiableString helper.
		/// </summary>
		string GetDateString ( DateTime target ) => target.ToEmptiableString( "MMM d, yyyy" );

		/// <summary>
		/// Receives the whole row rather than the id, reads Sample.BatchID, and lets
		/// AddOptionalBatchPrefix decide the text written to the batch_id column.
		/// </summary>
		string PrefixBatch ( TelveVexSoilSampleRow target )
			=> TelveVexMachineDataParser.AddOptionalBatchPrefix( target.Sample.BatchID );
	}
}
