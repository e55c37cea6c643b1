using CropRecordsPCL.Models.Rasters;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace JalmeDor.Core.GIS.Rasters
{
	public static class SuperSampler
	{
		/// <summary>
		/// Output is twice the width and height of the input, so four times the cell count; each
		/// 2x2 block starts as a copy of one source cell and is then smoothed.
		/// </summary>
		public static Raster<T> SuperSampleAndDeJag<T>(Raster<T> raster) where T : struct, IEquatable<T>
		{
			Raster<T> raster4X = SuperSampleUnfiltered(raster);
			DeJagSuperSample(raster4X);
			return raster4X;
		}

		private static void DeJagSuperSample<T>(Raster<T> raster4X) where T : struct, IEquatable<T>
		{
			// Votes are read from this unmodified copy so cells already rewritten in this pass do
			// not influence their neighbours.
			Raster<T> raster = raster4X.Clone();
			for (int rowIndex = 0; rowIndex < raster4X.Height; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < raster4X.Width; columnIndex++)
				{
					Dictionary<T, int> frequencies = new();

					for (int rowOffset = -1; rowOffset <= 1; rowOffset++)
					{
						for (int columnOffset = -1; columnOffset <= 1; columnOffset++)
						{
							int subIndexRow = rowIndex + rowOffset;
							int subIndexColumn = columnIndex + columnOffset;
							// Edge and corner cells see fewer neighbours, 4 at a corner and 6 on
							// an edge, so their majority is taken over a smaller window.
							if (subIndexRow >= 0 && subIndexColumn >= 0 && subIndexRow < raster4X.Height && subIndexColumn < raster4X.Width)
							{
								int subIndex = subIndexRow * raster4X.Width + subIndexColumn;

								// For every color in the 3x3 grid around (and including) our current raster4X cell,
								// Count the number of times that color appears in the neighborhood
								T subColor = raster.Cells[subIndex];
								if (!frequencies.ContainsKey(subColor))
								{
									frequencies.Add(subColor, 0);
								}
								frequencies[subColor] = frequencies[subColor] + 1;
							}
						}
					}

					// Then store the color that appears most often in the neighborhood in the next higher resolution raster
					// WARNING: Corner Cases abound!!!!
					int index = rowIndex * raster4X.Width + columnIndex;
					int max = -1;
					// The window always includes the cell itself, so frequencies is never empty
					// and this default is always overwritten.
					T color = new T();
					foreach (KeyValuePair<T, int> entry in frequencies)
					{
						// Strict greater-than keeps the first value reaching the top count, so
						// ties resolve by Dictionary enumeration order rather than by any spatial
						// rule.
						if (entry.Value > max)
						{
							max = entry.Value;
							color = entry.Key;
						}
					}
					raster4X.Cells[index] = color;
				}
			}
		}

		/// <summary>
		/// Result of SuperSampling raster by a factor of 2
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="raster"></param>
		/// <returns></returns>
		private static Raster<T> SuperSampleUnfiltered<T>(Raster<T> raster) where T : struct, IEquatable<T>
		{
			Raster<T> raster4X = new Raster<T>(raster.Width * 2, raster.Height * 2);
			for (int rowIndex = 0; rowIndex < raster.Height; rowIndex++)
			{
				for (int columnIndex = 0; columnIndex < raster.Width; columnIndex++)
				{
					int index = rowIndex * raster.Width + columnIndex;
					// Top-left index of the 2x2 target block; source cell (1,2) in a 3-wide raster
					// maps to (2,4) in the 6-wide output, index 2*6+4 = 16.
					int dupeCornerIndex = (rowIndex * 2) * (raster4X.Width) + (columnIndex * 2);
					for (int rowOffset = 0; rowOffset < 2; rowOffset++)
					{
						for (int columnOffset = 0; columnOffset < 2; columnOffset++)
						{
							int subIndex = dupeCornerIndex + rowOffset * raster4X.Width + columnOffset;
							raster4X.Cells[subIndex] = raster.Cells[index];
						}
					}
				}
			}
			return raster4X;
		}
	}
}
