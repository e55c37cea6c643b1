/*
 * Parses nitrate readings from a machine CSV export and writes each onto a soil test DTO. The
 * stream and the nested map go to TelveVexMachineDataParser. ApplyTo stores the raw reading in
 * NO3_0_6 and a per-acre amount, converted with the target's depth, in NO3.
 */
using System;
using System.Collections.Frozen;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.SoilTest;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class FisherGalleryNitrateOutput : TelveVexMachineOutput
	{
		public const string NO3_Col = "nitrate";

		public double NO3 { get; set; }

		public override int MachineValue => 4;

		public override ISoilTestProperties ApplyTo ( ISoilTestProperties target )
		{
			var testing = target.ToDto();
			if ( CanApply( NO3 ) )
			{
				var depthInches = target.GetTelveVexDepthMagnitudeInInches();
				// Depth is read from the target rather than the DTO, so the per-acre figure
				// follows the target's depth reading.
				var toLbs = TelveVexUtil.ConvertPpmToLbsPerAcre( NO3, depthInches );
				testing.NO3_0_6 = $"{NO3}";
				testing.NO3 = $"{toLbs}";
			}

			return testing;
		}

		public static async Task<Result<FisherGalleryNitrateOutput[]>> Parse ( Stream csvStream )
			=> await TelveVexMachineDataParser.Parse<FisherGalleryNitrateOutput>( csvStream, new FisherGalleryNitrateOutputMap() );

		sealed class FisherGalleryNitrateOutputMap : SampleOutputMap<FisherGalleryNitrateOutput>
		{
			public FisherGalleryNitrateOutputMap ()
			{
				Map( m => m.NO3 )
					.Name( NO3_Col );
			}
		}
	}
}
