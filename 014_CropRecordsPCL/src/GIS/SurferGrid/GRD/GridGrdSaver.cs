namespace CropRecordsPCL.GIS.SurferGrid.GRD;

public static class GridGrdSaver
{
    /// <summary>
    /// Writes the header and then the values as 4-byte floats, with the last row first. Column and
    /// row counts are written as Int16, so any count above 32767 throws OverflowException. Point
    /// positions must be inside XCols by YRows.
    /// </summary>
    public static void SaveGRD(this Grid g, string filename)
    {
        //Open filestream
        List<byte> newBytes = new List<byte>();
        byte[] array;
        FileStream fs = new FileStream(filename, FileMode.Create);
        try
        {
            //Save grid pieces to file
            array = System.Text.Encoding.UTF8.GetBytes(g.Id).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(Convert.ToInt16(g.XCols)).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(Convert.ToInt16(g.YRows)).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(g.Xlo).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(g.Xhi).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(g.Ylo).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(g.Yhi).ToArray();
            newBytes.AddRange(array);

            array = BitConverter.GetBytes(g.ValueLow).ToArray();
            newBytes.AddRange(array);
            array = BitConverter.GetBytes(g.ValueHigh).ToArray();
            newBytes.AddRange(array);

            //for the dimensions of the grid file
            //fill a grid with null values to start
            double[,] v = new double[g.XCols, g.YRows];
            for (int r = g.YRows - 1; r >= 0; r--)
            {
                for (int c = 0; c < g.XCols; c++)
                {
                    v[c, r] = g.NullValueFloat;
                }
            }
            //write z values over our string of null valued grid
            foreach (GridPoint point in g.Points)
            {
                v[point.XPos, point.YPos] = point.Value;
            }
            //write our updated z values to the grid file, accounting for row order
            for (int r = g.YRows - 1; r >= 0; r--)
            {
                for (int c = 0; c < g.XCols; c++)
                {
                    // Values are narrowed to float, so they lose precision beyond about seven
                    // digits.
                    array = BitConverter.GetBytes((float)v[c, r]).ToArray();
                    newBytes.AddRange(array);
                }
            }

            fs.Write(newBytes.ToArray(),0,newBytes.Count);
            fs.Close();
        }
        finally
        {
            fs?.Dispose();
        }

    }
}
