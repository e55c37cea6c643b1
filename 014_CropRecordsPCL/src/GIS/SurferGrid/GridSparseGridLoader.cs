/*
 * Reads a binary grid file into a sparse Grid that keeps only the cells passing the null and
 * threshold filters. The file is read in order: a 4-byte id, two Int16 sizes, six doubles for
 * bounds and value range, then one 4-byte single per cell. Each cell's running index is turned
 * into coordinates and column/row indices by CalcXY. ValueLow and ValueHigh are recomputed from
 * the kept points, so the header range is replaced.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System;
using System.IO;
using System.Text;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridSparseGridLoader
    {

		/// <summary>
		/// A NaN removeLessThan keeps every non-null value; otherwise only values strictly greater
		/// are kept. For example, 0 drops zeros and negatives. A NaN homogenize leaves values
		/// alone; any other number replaces every kept value.
		/// </summary>
		public static Grid LoadSparseGrid(string fileName, double removeLessThan, double homogenize)
		{
			if (File.Exists(fileName) == false)
			{
				throw new System.IO.FileLoadException("GRID ERROR: This file (" + fileName + ") in the sparse grid load routine does not exist. Please check that you typed the correct file name.");
			}

			Grid tempGrid = new Grid();
			// FileShare.ReadWrite lets the file be opened while another process still has it open
			// for writing.
			FileStream fn = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			BufferedStream bs = new BufferedStream(fn);

			tempGrid.Points = new System.Collections.Generic.List<GridPoint>();
			tempGrid.FileName = fileName;

			var totalFileLength = bs.Length;
			byte[] byteBuffer = new byte[8];
			int iByteCount = 0;

			// Each of the four id bytes is decoded as UTF-8 on its own and appended, so the id is
			// always built from exactly these four bytes.
			bs.Read(byteBuffer, 0, 4);   // Read first four bytes of file as the grid id
			for (int i = 0; i < 4; i++)
			{
				var oneByteMsg = new byte[1];
				oneByteMsg[0] = byteBuffer[i];
				tempGrid.Id = tempGrid.Id + Encoding.UTF8.GetString(oneByteMsg);
				iByteCount = iByteCount + 2;
			}



			bs.Read(byteBuffer, 0, 2);   // Read next two bytes	        
			iByteCount = iByteCount + 2;
			// BitConverter decodes in the machine's byte order, so the Int16 column and row counts
			// depend on it.
			tempGrid.XCols = BitConverter.ToInt16(byteBuffer, 0);  // cast to int16 (short)

			bs.Read(byteBuffer, 0, 2);   // read next two bytes
			iByteCount = iByteCount + 2;
			tempGrid.YRows = BitConverter.ToInt16(byteBuffer, 0);   // cast to int16 (short)

			// The six doubles follow in a fixed order: Xlo, Xhi, Ylo, Yhi, ValueLow, ValueHigh.
			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.Xlo = BitConverter.ToDouble(byteBuffer, 0);

			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.Xhi = BitConverter.ToDouble(byteBuffer, 0);

			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.Ylo = BitConverter.ToDouble(byteBuffer, 0);

			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.Yhi = BitConverter.ToDouble(byteBuffer, 0);

			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.ValueLow = BitConverter.ToDouble(byteBuffer, 0);

			bs.Read(byteBuffer, 0, 8);
			iByteCount = iByteCount + 8;
			tempGrid.ValueHigh = BitConverter.ToDouble(byteBuffer, 0);

			int iPoints = 0;
			// Cast to Single so the comparison matches a cell read as a single and widened to
			// double.
			var nullValue = (Single)(1.701410E+38);

			// iPoints counts every cell read, including skipped ones. This keeps each kept point's
			// index aligned with its true position in the file's cell order.
			while (iByteCount <= totalFileLength)
			{
				bs.Read(byteBuffer, 0, 4);   // Read one grid value from file and cast to double               
				iByteCount = iByteCount + 4;

				double workingGridValue = BitConverter.ToSingle(byteBuffer, 0);

				// Check if each value is NULL's default value.( if not, add to the grid object )   
				if (workingGridValue != nullValue)
				{
					if (Double.IsNaN(removeLessThan) == true || workingGridValue > removeLessThan)
					{
                        (double easting, double northing, int columnIndex, int rowIndex, double xResolution, double yResolution) = GridCoordinateCalculators.CalcXY(
													iPoints,
													tempGrid.XCols,
													tempGrid.YRows,
													tempGrid.Xlo,
													tempGrid.Xhi,
													tempGrid.Ylo,
													tempGrid.Yhi);

						// Homogenizing happens after the threshold test, so the filter always sees
						// the original value.
						if (Double.IsNaN(homogenize) == false)
						{
							workingGridValue = homogenize;
						}

						tempGrid.Points.Add(new GridPoint(easting, northing, workingGridValue, workingGridValue, columnIndex, rowIndex, xResolution, yResolution));
					}
				}

				++iPoints;
			}  // end do while iByteCount < length;

			bs.Close();
			fn.Close();
			fn.Dispose();
			bs.Close();
			bs.Dispose();

			// Values rejected above never reach Points, so they do not affect the new range.
			GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(tempGrid);

			return tempGrid;
		} // end of LoadSparseGrid


    }
}
