/*
 * Parses a multi-element machine export, one row per sample, and writes its readings onto a soil
 * test DTO. The nested map binds twenty CSV columns to twenty double properties. ApplyTo checks
 * each property separately through CanApply, so a row can fill some DTO fields and leave the rest
 * untouched. Only sulphate is converted to a per-acre amount, and every other value is copied as
 * its raw number.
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
	public class FisherICPOutput : TelveVexMachineOutput
	{
		/// <summary>
		/// These strings must match the export's header text for the map to find each column, and
		/// each is bound to one property in the nested map.
		/// </summary>
		public const string Al_Col = "Al";
		public const string S04_Col = "sulphate";
		public const string P_M3_Col = "M3_P";
		public const string P_Olsen_Col = "estimated_Olsen_P";
		public const string K_Col = "K";
		public const string Percent_K_Col = "percent_K";
		public const string CEC_Col = "CEC";
		public const string Ca_Col = "Ca";
		public const string Percent_Ca_Col = "percent_Ca";
		public const string Mg_Col = "Mg";
		public const string Percent_Mg_Col = "percent_Mg";
		public const string Na_Col = "Na";
		public const string Percent_Na_Col = "percent_Na";
		public const string Zn_Col = "Zn";
		public const string B_Col = "B";
		public const string Cu_Col = "Cu";
		public const string BS_Col = "base_saturation";
		public const string Fe_Col = "Fe";
		public const string Mn_Col = "Mn";
		public const string Percent_H_Col = "percent_H";

		public double Al { get; set; }
		public double SO4 { get; set; }
		/// <summary>
		/// P holds the M3_P column and P_Olsen holds the estimated_Olsen_P column, and the two go
		/// to separate DTO fields.
		/// </summary>
		public double P { get; set; }
		public double K { get; set; }
		public double KPercent { get; set; }
		public double CEC { get; set; }
		public double Ca { get; set; }
		public double CaPercent { get; set; }
		public double Mg { get; set; }
		public double MgPercent { get; set; }
		public double Na { get; set; }
		public double NaPercent { get; set; }
		public double Zn { get; set; }
		public double B { get; set; }
		public double Cu { get; set; }
		public double Fe { get; set; }
		public double Mn { get; set; }
		public double BS { get; set; }
		public double P_Olsen { get; set; }
		public double HPercent { get; set; }

		public override int MachineValue => 2;

		public override ISoilTestProperties ApplyTo ( ISoilTestProperties target )
		{
			var testing = target.ToDto();
			// Sulphate is the only reading here that is turned into a per-acre amount using the
			// target's depth. S_M3 gets the raw value and S gets the converted one.
			if ( CanApply( SO4 ) )
			{
				var depthInches = target.GetTelveVexDepthMagnitudeInInches();
				var toLbs = TelveVexUtil.ConvertPpmToLbsPerAcre( SO4, depthInches );
				testing.S_M3 = $"{SO4}";
				testing.S = $"{toLbs}";
			}

			// From here on each value is copied unchanged as a string, with no depth conversion. A
			// rejected value leaves its DTO field as it was.
			if ( CanApply( Ca ) )
			{
				testing.Ca_M3 = $"{Ca}";
			}

			if ( CanApply( Mg ) )
			{
				testing.Mg_M3 = $"{Mg}";
			}

			if ( CanApply( Na ) )
			{
				testing.Na_M3 = $"{Na}";
			}

			if ( CanApply( Al ) )
			{
				testing.Al_M3 = $"{Al}";
			}

			if ( CanApply( K ) )
			{
				testing.K_M3 = $"{K}";
			}

			if ( CanApply( Zn ) )
			{
				testing.Zn_M3 = $"{Zn}";
			}

			if ( CanApply( Cu ) )
			{
				testing.Cu_M3 = $"{Cu}";
			}

			if ( CanApply( Mn ) )
			{
				testing.Mn_M3 = $"{Mn}";
			}

			if ( CanApply( Fe ) )
			{
				testing.Fe_M3 = $"{Fe}";
			}

			if ( CanApply( B ) )
			{
				testing.B_M3 = $"{B}";
			}

			if ( CanApply( P ) )
			{
				testing.P_M3 = $"{P}";
			}

			// The percent fields come straight from the export's percent_* columns, and none is
			// recomputed here from CEC or from the element values.
			if ( CanApply( CaPercent ) )
			{
				testing.Ca_Percent = $"{CaPercent}";
			}

			if ( CanApply( MgPercent ) )
			{
				testing.Mg_Percent = $"{MgPercent}";
			}

			if ( CanApply( NaPercent ) )
			{
				testing.Na_Percent = $"{NaPercent}";
			}

			if ( CanApply( KPercent ) )
			{
				testing.K_Percent = $"{KPercent}";
			}

			if ( CanApply( HPercent ) )
			{
				testing.H_Percent = $"{HPercent}";
			}

			if ( CanApply( P_Olsen ) )
			{
				testing.P_Olsen = $"{P_Olsen}";
			}

			if ( CanApply( BS ) )
			{
				testing.BaseSaturation = $"{BS}";
			}

			// CEC is copied last, but each check is independent, so the order of these blocks does
			// not change the result.
			if ( CanApply( CEC ) )
			{
				testing.CEC = $"{CEC}";
			}

			return testing;
		}

		public static async Task<Result<FisherICPOutput[]>> Parse ( Stream csvStream )
			=> await TelveVexMachineDataParser.Parse<FisherICPOutput>( csvStream, new FisherICPOutputMap() );

		sealed class FisherICPOutputMap : SampleOutputMap<FisherICPOutput>
		{
			public FisherICPOutputMap ()
			{
				// The Map calls set only properties and header names, with no indexes, so when
				// reading by header the column position in the file does not matter.
				Map( m => m.Al )
					.Name( Al_Col );

				Map( m => m.SO4 )
					.Name( S04_Col );

				Map( m => m.P )
					.Name( P_M3_Col );

				Map( m => m.P_Olsen )
					.Name( P_Olsen_Col );

				Map( m => m.K )
					.Name( K_Col );

				Map( m => m.KPercent )
					.Name( Percent_K_Col );

				Map( m => m.CEC )
					.Name( CEC_Col );

				Map( m => m.Ca )
					.Name( Ca_Col );

				Map( m => m.CaPercent )
					.Name( Percent_Ca_Col );

				Map( m => m.Mg )
					.Name( Mg_Col );

				Map( m => m.MgPercent )
					.Name( Percent_Mg_Col );

				Map( m => m.Na )
					.Name( Na_Col );

				Map( m => m.NaPercent )
					.Name( Percent_Na_Col );

				Map( m => m.Zn )
					.Name( Zn_Col );

				Map( m => m.B )
					.Name( B_Col );

				Map( m => m.Cu )
					.Name( Cu_Col );

				Map( m => m.Fe )
					.Name( Fe_Col );

				Map( m => m.Mn )
					.Name( Mn_Col );

				Map( m => m.BS )
					.Name( BS_Col );

				Map( m => m.HPercent )
					.Name( Percent_H_Col );
			}
		}
	}
}
