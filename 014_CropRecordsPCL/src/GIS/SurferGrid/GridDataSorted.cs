/*
 * Holds an ascending copy of a data array, made with OrderBy and ToArray, and gives indexed read
 * and write access to that copy.
 */
using System.Linq;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridDataSorted
    {
        public double[] Data;
        //ref causes a pass by reference... nice.
        public GridDataSorted(ref double[] data)
        {
            Data = data.OrderBy(t => t).ToArray();
        }

        public double this[int i]
        {
            get{return Data[i];}
            set{Data[i]=value;}
        }
    }
}
