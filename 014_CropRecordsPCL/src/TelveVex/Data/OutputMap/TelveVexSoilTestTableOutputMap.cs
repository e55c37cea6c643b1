/*
 * Builds a CSV write map for SoilTestDto from a caller's list of column names. Three columns are
 * always mapped. Each further name is mapped only when it matches both a public SoilTestDto
 * property and an entry in the reportable label map, and that label becomes its header.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper;
using CsvHelper.Configuration;

namespace CropRecordsPCL.TelveVex.Data.OutputMap
{
	public sealed class TelveVexSoilTestTableOutputMap : ClassMap<SoilTestDto>
	{
		public const string LabNumber = "lab_number";
		public const string Sample = "sample";
		public const string Created = "created";

		public TelveVexSoilTestTableOutputMap ( IEnumerable<string> columns )
		{
			// Duplicates in the input collapse here, so a name listed twice is mapped once.
			var reportableColumns = columns.ToFrozenSet();

			Map( m => m.LabNumber )
				.Name( LabNumber )
				.Convert( x => PrefixBatch( x.Value ) );

			Map( m => m.SampleID )
				.Name( Sample );

			Map( m => m.ImportDate )
				.Name( Created )
				.Convert( x => x.Value.ImportDate.ToString( "MMM d, yyyy" ) );

			foreach ( var reportableColumn in reportableColumns )
			{
				// Names that fail either lookup are skipped with no error. The property lookup
				// matches exact names using the default case-sensitive string comparer.
				if ( !Properties.TryGetValue( reportableColumn, out var propInfo ) )
					continue;

				if ( !ColLabels.TryGetValue( reportableColumn, out var colName ) )
					continue;

				Map( typeof( SoilTestDto ), propInfo )
					.Name( colName );
			}
		}

		string PrefixBatch ( SoilTestDto target )
			=> TelveVexMachineDataParser.AddOptionalBatchPrefix( target.LabNumber );

		static readonly FrozenDictionary<string, string> ColLabels = SwatConstants.SoilTests.ReportablePropertyLabelMap;

		static readonly Dictionary<string, PropertyInfo> Properties = typeof( SoilTestDto )
			.GetProperties( BindingFlags.Instance | BindingFlags.Public )
			.ToDictionary( x => x.Name, x => x );
	}
}
