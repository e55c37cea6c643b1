/*
 * Holds the details of one polygrid job for display: the extracted files, sample cells and sample
 * location images, the farm and field, the bounding coordinates, the full and lite rasters with
 * the farm's UTM zone, and the raster size with cell and zone counts. The collections start empty,
 * so they are not null unless replaced.
 */
using System;
using System.Collections.ObjectModel;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace DalbeZo.Views.UserView.Polygrids
{
    public class JobDetails
    {
        public ObservableCollection<PolygridsFileInfo> ExtractedFiles { get; set; } = new ObservableCollection<PolygridsFileInfo>();

        public ObservableCollection<string> SampleCells { get; set; } = new ObservableCollection<string>();

        public ObservableCollection<PolygridsImageInfo> SampleLocationsImages { get; set; } = new ObservableCollection<PolygridsImageInfo>();

        // Farm Details
        public string FarmName { get; set; }
        public Guid FarmID { get; set; }

        public string FieldName { get; set; }
        public Guid FieldID { get; set; }

        public double LatitudeNorth { get; set; }
        public double LatitudeSouth { get; set; }
        public double LongitudeEast { get; set; }
        public double LongitudeWest { get; set; }

        /// <summary>
        /// These four have internal setters, so only code in this assembly can assign them.
        /// </summary>
        public GeoRaster<PolygridCell> Polygrid { get; internal set; }
        public GeoRaster<PolygridCell> PolygridLite { get; internal set; }
        public int FarmUtmZoneInt { get; internal set; }
        public bool FarmIsNorthernHemisphere { get; internal set; }

        // Polygon Dimensions
        public int RasterWidth { get; set; }  // Columns
        public int RasterHeight { get; set; } // Rows

        // Polygon Statistics
        public int TotalCells { get; set; }
        /// <summary>
        /// These counts are stored as given; nothing here computes them or checks them against each
        /// other.
        /// </summary>
        public int NonEmptyCells { get; set; }
        public int EmptyCells { get; set; }
        public double CoveragePercentage { get; set; }

        // Zone Statistics
        public int UniqueZones { get; set; }
        public int UniqueWatersheds { get; set; }
        public int UniqueLandforms { get; set; }
    }
}
