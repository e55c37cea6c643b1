/*
 * Parses pH and conductivity readings from a machine CSV export and copies them onto a soil test
 * DTO. ApplyTo checks the two values separately, so one can be written while the other is skipped,
 * and neither is converted.
 */
using System;
using System.Collections.Frozen;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class SkalarP2000Output : TelveVexMachineOutput
	{
		public double pH { get; set; }
		public double EC { get; set; }

		/// <summary>
		/// The header is the lower-case "ph" while the property is pH. The constant, not the
		/// property name, decides which column binds.
		/// </summary>
		public const string ph_Col = "ph";
		public const string EC_Col = "EC";

		public override int MachineValue => 1;

		public override ISoilTestProperties ApplyTo ( ISoilTestProperties target )
		{
			var testing = target.ToDto();
			if ( CanApply( pH ) )
			{
				testing.pH = $"{pH}";
			}

			if ( CanApply( EC ) )
			{
				// The EC reading is stored in the DTO's Salinity field.
				testing.Salinity = $"{EC}";
			}
			return testing;
		}

		public static async Task<Result<SkalarP2000Output[]>> Parse ( Stream csvStream )
			=> await TelveVexMachineDataParser.Parse<SkalarP2000Output>( csvStream, new SkalarP2000OutputMap() );

		sealed class SkalarP2000OutputMap : SampleOutputMap<SkalarP2000Output>
		{
			public SkalarP2000OutputMap ()
			{
				Map( m => m.pH )
					.Name( ph_Col );

				Map( m => m.EC )
					.Name( EC_Col );
			}
		}
	}
}
