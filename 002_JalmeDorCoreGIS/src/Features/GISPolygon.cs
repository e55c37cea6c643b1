/*
 * An ordered vertex ring; the smoothing code treats the last point as a repeat of the first.
 */
using CropRecordsPCL;
using System.Collections.Generic;

namespace JalmeDor.Core.GIS.Features
{
    public class GISPolygon
    {    
        public List<SRVectorD3> Points { get; set; } = new List<SRVectorD3>();
    }
}
