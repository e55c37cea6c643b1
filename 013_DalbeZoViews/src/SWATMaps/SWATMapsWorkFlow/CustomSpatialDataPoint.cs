/*
 * Pairs a longitude and latitude with a metadata string so that OxyPlot series can plot it through
 * IDataPointProvider, placing longitude on the X axis and latitude on the Y axis.
 */
using CropRecordsPCL.GIS;
using GeoLibrary;
using NetTopologySuite.Geometries;
using NodaTime;
using OxyPlot;
using BitFaster.Caching;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class CustomSpatialDataPoint : IDataPointProvider
    {

        #region Fields and Properties
        public double longitude { get; set; }
        public double latitude { get; set; }

        public string Metadata { get; set; }
        #endregion


        #region Life Stuff
        public CustomSpatialDataPoint(double Longitude, double Latitude, string metadata)
        {
            longitude = Longitude;
            latitude = Latitude;
            Metadata = metadata;
        }
        #endregion


        #region Required FUnctions
        /// <summary>
        /// Builds a new DataPoint from the current property values on every call, so edits made
        /// after construction are reflected.
        /// </summary>
        public DataPoint GetDataPoint()
        {
            return new DataPoint(longitude, latitude);
        }

        #endregion

    }
}
