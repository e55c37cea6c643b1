/*
 * Reads machine export rows using only the columns that SampleOutputMap supplies, because the
 * nested map adds none, and then stamps every row with the caller's machine number. MachineValue
 * is a settable property here rather than an override, so this one type serves any machine.
 */
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper.Configuration;
using CropRecordsPCL.Utilities;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class MachineRedoOutput : SampleOutput
	{
		public int MachineValue { get; set; }

		public static async Task<Result<MachineRedoOutput[]>> Parse ( int machine, Stream csvStream )
		{
			var returns = await TelveVexMachineDataParser.Parse<MachineRedoOutput>( csvStream, new MachineRedoOutputMap() );

			foreach ( var item in returns.Data )
				item.MachineValue = machine;

			return returns;
		}

		sealed class MachineRedoOutputMap : SampleOutputMap<MachineRedoOutput>
		{
			public MachineRedoOutputMap ()
			{
			}
		}
	}
}
