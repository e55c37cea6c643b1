using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using System.Threading.Tasks;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// This a the Grid loader. You use this to Load this grid from a file.
    /// </summary>
    public class GridLoader
    {
        public static Grid LoadGridFromFile(string fileName)
        {
            return LoadGridFromFile<Grid>(fileName);
        }

        /// <summary>
        /// Reads a Surfer binary grid (DSAA) and also loads the companion GDW and COL_TAB data for
        /// the same file name.
        /// </summary>
        public static T LoadGridFromFile<T>(string fileName) where T : Grid, new()
        {
            T retval = new T();
            //check if the file name is for a valid file
            if (File.Exists(fileName) == false)
            {
                throw new FileLoadException("GRID ERROR maX5cGm3869JS3lRe8E2: This file (" + fileName + ") in the grid load routine does not exist. Please check that you typed the correct file name.");
            }

            /*   File Structure 
             *   (.GDW and .COL_TAB are now depreciated since we re not calculating the slopes or aspects - but determining them on the fly
             *   GRID STRUCTURE
             *   
             *   HEADER >  DSAA             (4 byte string)
             *             Ncols Nrows      (2 byte integer, 2 byte integer)
             *             Xlo Xhi          (8 byte float, 8 byte float)
             *             Ylo Yhi          (8 byte float, 8 byte float)
             *             ValueLow ValueHigh (8 byte float, 8 byte float)
             *        FOR ( y = ylo ; y < yhi; y += yinc ) // from START to END, top to bottom.
             *           FOR ( x = Xlo ; x < xhi; x += XINC) // this is the vertical for loop, from left to right
             *              Value(x,y)    (4 byte float)  Equal to Ncols * Nrows
             *   
             *   GDW STRUCTURE
             *                  16 byte char    (max of 40) < file name
             *                  datestamp        (time this file was made)
             *   
             *   COL_TAB STRUCTURE
             *                   
             */

            GridGDWLoader.Load(retval.GridGdw, fileName);
            retval.Units = retval.GridGdw.Units;

            GridColTab_Loader.LoadGridCOL_TAB(retval.GridColTab, fileName);

            //create a file stream and binary reader for this file
            FileStream inputFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BufferedStream reader = new BufferedStream(inputFileStream);
            //initialize the point file header and ID, they will be overwritten with the loaded values so this just makes sure that we are overwritting what was connected to this object previously.
            retval.Points = new List<GridPoint>();
            retval.FileName = fileName;
            // Starts empty because the four ID bytes are appended to it one character at a time.
            retval.Id = "";

            long fileSize = reader.Length;
            //storage variables for use within the load while loop
            byte[] tempWord = new byte[8];
            int currentByte = 0;

            //start reading the file
            //get the first four bytes, these are the identifier bytes and are written in ASCII

            reader.Read(tempWord, 0, 4);
            //convert the bytes into ASCII characters and store them into a string
            for (int i = 0; i < 4; i++)
            {
                byte[] tempByte = new byte[1];
                tempByte[0] = tempWord[i];
                retval.Id += Encoding.UTF8.GetString(tempByte);
                // Adds 2 per byte, so the four ID bytes move the counter by 8 rather than 4. The
                // counter therefore runs 4 ahead of the real stream position.
                currentByte += 2;
            }

            //read in the number of columns(X's in map), should be a 2-byte integer
            reader.Read(tempWord, 0, 2);
            currentByte += 2;
            // Column and row counts are signed 16-bit values, so a grid is limited to 32767
            // columns and rows.
            retval.XCols = BitConverter.ToInt16(tempWord, 0);

            //read in the number of rows(Y's in map), should be a 2-byte integer
            reader.Read(tempWord, 0, 2);
            currentByte += 2;
            retval.YRows = BitConverter.ToInt16(tempWord, 0);

            //read in the lowest grid cell center X coordinate, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;
            retval.Xlo = BitConverter.ToDouble(tempWord, 0);

            //read in the higher grid cell center X coordinate, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;
            retval.Xhi = BitConverter.ToDouble(tempWord, 0);

            //read in the lowest grid cell center Y coordinate, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;
            retval.Ylo = BitConverter.ToDouble(tempWord, 0);

            //read in the higher grid cell center Y coordinate, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;
            retval.Yhi = BitConverter.ToDouble(tempWord, 0);

            //read in the lowest value of all grid cells, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;
            retval.ValueLow = BitConverter.ToDouble(tempWord, 0);

            //read in the highest value of all grid cells, 8 byte little endian(?) double
            reader.Read(tempWord, 0, 8);
            currentByte += 8;

            retval.ValueHigh = BitConverter.ToDouble(tempWord, 0);
            //***************  NOTE The first row of data begins at the top of the map file, binding rectangle YMax! ***********************/
            int iNumberGoneThrough;
            // The loop ends based on the byte counter, not on the Read result, so the number of
            // points read depends on that counter and on the file length.
            for (iNumberGoneThrough = 0; currentByte <= fileSize; iNumberGoneThrough++)
            {
                //read in the grid cell value as a 4-byte real number
                reader.Read(tempWord, 0, 4);
                currentByte += 4;

                // Cells are 4-byte floats, while the header ranges are 8-byte doubles.
                var myValue = BitConverter.ToSingle(tempWord, 0);

                //put the saved values into an array for use later
                var (cellCenterX, cellCenterY, xPos, yPos, latitude, longitude) =  GridCoordinateCalculators.CalcXY(iNumberGoneThrough,retval.XCols,retval.YRows,retval.Xlo,retval.Xhi,retval.Ylo,retval.Yhi);
                
                retval.Points.Add(new GridPoint(cellCenterX, cellCenterY, myValue, myValue, xPos, yPos, latitude, longitude));
            }

            reader.Close();

            // Resort the data in the list of grid points so that it is sorted by xpos,ypos.
            // This greatly speeds up calculations downstream using the HK algorithm.
            // Don't remove this without also fixing the blob calculations to account for the ordering.
            GridPoint[,] lookupTable = new GridPoint[retval.XCols, retval.YRows];
            List<GridPoint> temp = new List<GridPoint>();
            // Every cell position must have exactly one point. A position that is missing stays
            // null and is added to the list as null.
            Parallel.ForEach(retval.Points, p => { lookupTable[p.XPos, p.YPos] = p; });
            // Orders the points row by row, with x varying fastest, which the blob calculation
            // relies on.
            for (int y = 0; y < retval.YRows; y++)
            {
                for (int x = 0; x < retval.XCols; x++)
                {
                    temp.Add(lookupTable[x, y]);
                }
            }
            retval.Points = temp;
            lookupTable = null;

            //closes the stream and deletes the reader

            inputFileStream.Close();
            inputFileStream.Dispose();
            reader.Close();
            reader.Dispose();

            // PLEASE NOTE: Sometimes bad values, so re-calc new ones.
            GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(retval);
            GridColTabColorMap_Manager.DetermineColormapForGridFromCOL_TAB(retval);




            return retval;
        }
    }
}
