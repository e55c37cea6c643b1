/*
 * Reads the snapshot collection of an Evapotranspiration argument and times a pass that adds one
 * null snapshot reference to a local list. Nothing is written back to the argument.
 */
using CoordinateSharp;
using CropRecordsPCL.Helper;
using CropRecordsPCL.WaterModel;
using NetTopologySuite.Geometries;
using System.Diagnostics;
using System.Security.Cryptography;
using ValueOf;

namespace CropRecordsPCL.WaterModel
{
	[SRDISingleton]
	public class EvapotranspirationIndividualCalculator
	{



		public static void CalculateWaterModel(Evapotranspiration evapotranspiration)
		{
			var snapshotCollection = evapotranspiration.DailySnapshotCollection;

			Stopwatch timer = Stopwatch.StartNew();

			EvapotranspirationDailySnapshot snapshotIteratorRefernce = null;
			var snapshotList = new System.Collections.Generic.List<EvapotranspirationDailySnapshot>();
			snapshotList.Add(snapshotIteratorRefernce);

			timer.Stop();
		}
	}
}
