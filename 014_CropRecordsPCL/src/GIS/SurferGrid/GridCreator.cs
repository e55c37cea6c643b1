/*
 * Creates an empty grid of the requested Grid subtype through its parameterless constructor.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridCreator
    {
        public static T CreateGrid<T>() where T:Grid,new()
        {
            var t = Activator.CreateInstance<T>();
            

            return t;
        }
    }
}
