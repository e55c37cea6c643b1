/*
 * Holds the parsed rows for each of five machine output types and gathers them for batch
 * processing. ForEachOutput walks every array in a fixed order, and the two query methods build on
 * it: one groups rows by batch sample key and the other collects distinct batch ids. The arrays
 * start empty, so a type with no rows simply adds nothing.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.TelveVex.Data.Machine.Base;
using CropRecordsPCL.TelveVex.Data.Parser;
using CsvHelper.Configuration.Attributes;
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.TelveVex.Data.Machine
{
	public class TelveVexMachineOutputsDto
	{
		public SoilOvenOutput[] SoilOvenOutputs { get; set; } = [];

		public FisherICPOutput[] FisherICPOutputs { get; set; } = [];

		public FisherGalleryNitrateOutput[] FisherGalleryNitrateOutputs { get; set; } = [];

		public FisherGalleryClOutput[] FisherGalleryClOutputs { get; set; } = [];

		public SkalarP2000Output[] SkalarP2000Outputs { get; set; } = [];

		/// <summary>
		/// Runs the callback eagerly over the SoilOven, FisherICP, FisherGalleryNitrate,
		/// FisherGalleryCl and SkalarP2000 arrays in that order, and returns the results in a List.
		/// </summary>
		public IEnumerable<T> ForEachOutput<T> ( Func<TelveVexMachineOutput, T> callback )
		{
			List<T> returns = [];
			foreach ( var soilOvenOutputs in this.SoilOvenOutputs )
				returns.Add( callback( soilOvenOutputs ) );

			foreach ( var fisherICPOutput in this.FisherICPOutputs )
				returns.Add( callback( fisherICPOutput ) );

			foreach ( var fisherGalleryNitrateOutput in this.FisherGalleryNitrateOutputs )
				returns.Add( callback( fisherGalleryNitrateOutput ) );

			foreach ( var fisherGalleryClOutput in this.FisherGalleryClOutputs )
				returns.Add( callback( fisherGalleryClOutput ) );

			foreach ( var skalarP2000Outputs in this.SkalarP2000Outputs )
				returns.Add( callback( skalarP2000Outputs ) );

			return returns;
		}

		public Dictionary<string, BatchSampleMachineOutputUpdate> GetBatchSampleMachineOutputUpdates ()
		{
			var updates = new Dictionary<string, BatchSampleMachineOutputUpdate>();

			// The callback runs only for its side effect, and the bools it returns are discarded.
			// Rows sharing a key end up in one update: an oven row and an ICP row both keyed
			// "B1-3" give one entry whose Outputs holds them in that order.
			this.ForEachOutput( target =>
			{
				var key = target.BatchSampleKey;
				var exists = updates.TryGetValue( key, out var update );
				update ??= new();
				update.Outputs.Add( target );

				updates[key] = update;

				return exists;
			} );

			return updates;
		}

		public HashSet<string> GetBatchIds ()
			=> this.ForEachOutput( x => x.BatchId ).ToHashSet();
	}
}
