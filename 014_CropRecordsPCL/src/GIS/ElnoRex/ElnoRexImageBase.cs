/*
 * Holds one ElnoRex image record on top of CRGIS_Image: name, operation day, UTM coordinates, zone
 * and crop labels, and a size in bytes. ToString gives the name followed by DateTaken.
 */
using System;
using CropRecordsPCL.Helper;
using NetTopologySuite.Geometries;
using System.Xml.Serialization;
using Newtonsoft.Json;
using CropRecordsPCL.GIS;
using SkiaSharp;

namespace CropRecordsPCL.GIS.ElnoRex
{
    /// Basic Class includes things like file size. 
    public class ElnoRexImageBase : CRGIS_Image
    {
        /// <summary>
        /// Alias for the inherited ImageID, so reading or writing either one touches the same
        /// value.
        /// </summary>
        public Guid ElnoRexImageID
        {
            get { return ImageID; }
            set { ImageID = value; }
        }
        public int FileSize { get; set; } //in Bytes
        public override string ToString()
        {
            return ElnoRexName + " " + DateTaken;
        }

        public DateTime OperationDay { get; set; }

        public double LatitudeUtm { get; set; }
        public double LongitudeUtm { get; set; }

        public string ElnoRexName { get; set; } = string.Empty;
        public string SwatZone { get; set; } = "";
        public string Crop { get; set; } = "";
        public string CropGroup { get; set; } = "";
    }
}
