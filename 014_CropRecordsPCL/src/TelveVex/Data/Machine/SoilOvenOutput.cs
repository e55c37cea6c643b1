/*
 * Parses the OM column of a machine CSV export and writes each row's value onto the OMPercent
 * field of a soil test DTO. The nested map binds only that column, and the shared parser does the
 * reading.
 */
using System;
using System.Collections.Frozen;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CropRecordsPCL.TelveVex.Data.View;
using CsvHelper;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class SoilOvenOutput : TelveVexMachineOutput
	{
		public const string OM_Col = "OM";

		public double OM { get; set; }

		public override int MachineValue => 8;

		public override ISoilTestProperties ApplyTo ( ISoilTestProperties target )
		{
			var testing = target.ToDto();
			// No depth conversion applies here: the value is copied as is. When CanApply rejects
			// it, OMPercent keeps its earlier content.
			if ( CanApply( OM ) )
			{
				testing.OMPercent = $"{OM}";
			}
			return testing;
		}

		public static async Task<Result<SoilOvenOutput[]>> Parse ( Stream csvStream )
			=> await TelveVexMachineDataParser.Parse<SoilOvenOutput>( csvStream, new SoilOvenOutputMap() );

		sealed class SoilOvenOutputMap : SampleOutputMap<SoilOvenOutput>
		{
			public SoilOvenOutputMap ()
			{
				Map( m => m.OM )
					.Name( OM_Col );
			}
		}
	}
}
