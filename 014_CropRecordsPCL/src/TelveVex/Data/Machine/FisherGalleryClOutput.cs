/*
 * Parses chloride readings from a machine CSV export and copies each onto a soil test DTO. Parse
 * passes the stream and the nested column map to TelveVexMachineDataParser. ApplyTo then writes Cl
 * into the DTO taken from the target, both as the raw reading and as a per-acre amount computed
 * from the target's depth.
 */
using System;
using System.Collections.Frozen;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class FisherGalleryClOutput : TelveVexMachineOutput
	{
		public const string Cl_Col = "Cl";

		public double Cl { get; set; }

		public override int MachineValue => 16;

		public override ISoilTestProperties ApplyTo ( ISoilTestProperties target )
		{
			var testing = target.ToDto();
			// When CanApply rejects Cl, both DTO fields keep whatever they held before, so the raw
			// and per-acre values are always written together or not at all.
			if ( CanApply( Cl ) )
			{
				var depthInches = target.GetTelveVexDepthMagnitudeInInches();
				var toLbs = TelveVexUtil.ConvertPpmToLbsPerAcre( Cl, depthInches );
				testing.Cl_ppm = $"{Cl}";
				testing.Cl = $"{toLbs}";
			}
			return testing;
		}

		public static async Task<Result<FisherGalleryClOutput[]>> Parse ( Stream csvStream )
			=> await TelveVexMachineDataParser.Parse<FisherGalleryClOutput>( csvStream, new FisherGalleryClOutputMap() );

		sealed class FisherGalleryClOutputMap : SampleOutputMap<FisherGalleryClOutput>
		{
			public FisherGalleryClOutputMap ()
			{
				Map( m => m.Cl )
					.Name( Cl_Col );
			}
		}
	}
}
