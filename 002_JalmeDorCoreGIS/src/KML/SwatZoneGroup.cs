/*
 * Groups one or more zone IDs and derives a readable label and a blended display color for them,
 * using a palette that is loaded once and shared by every group. The constructor stores the IDs
 * first because both derived values read them. Color and SampleCount can still be set afterwards.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.SwatSoils;
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;

namespace JalmeDor.Core.GIS.KML
{
    public class SwatZoneGroup
    {
        #region Fields

        /// <summary>
        /// The palette is indexed directly by zone ID, so each ID in a group must lie within its
        /// bounds.
        /// </summary>
        private static readonly SKColor[] _zoneColors;

        #endregion


        #region Constructors

        static SwatZoneGroup()
        {
            _zoneColors = SWAT.GetZoneColors();
        }

        public SwatZoneGroup( List<int> zoneIDs )
        {
            this.ZoneIDs = zoneIDs;
            this.Description = this.CreateZoneDescription();
            this.Color = this.CreateZoneColor();
        }

        #endregion


        #region Properties

        public List<int> ZoneIDs { get; }
        public string Description { get; }
        public SKColor Color { get; set; }
        public int SampleCount { get; set; }

        #endregion


        #region Methods

        private string CreateZoneDescription()
        {
            // The word is pluralized when more than one ID is present: [2] gives "Zone 2", and [1,
            // 3] gives "Zones 1, 3".
            return "Zone"
                   + ( this.ZoneIDs.Count > 1 ? "s" : "" )
                   + " "
                   + this.GetZoneList();
        }
        private string GetZoneList()
        {
            var result =
                string.Empty;

            foreach ( var zoneID in this.ZoneIDs )
            {
                // An empty result marks the first ID, which gets no leading separator.
                if ( string.IsNullOrWhiteSpace( result ) )
                    result += zoneID;
                else result += ", " + zoneID;
            }

            return result;
        }
        private SKColor CreateZoneColor()
        {
            float r = 0;
            float g = 0;
            float b = 0;
            float a = 0;


            foreach ( var zoneID in this.ZoneIDs )
            {
                r += _zoneColors[zoneID].Red;
                g += _zoneColors[zoneID].Green;
                b += _zoneColors[zoneID].Blue;
                a += _zoneColors[zoneID].Alpha;
            }

            // Each channel is the truncated average of the zones' palette channels; for example,
            // red values 200 and 101 sum to 301 and give 150.
            return new SKColor(
                ( byte ) ( r / this.ZoneIDs.Count ),
                ( byte ) ( g / this.ZoneIDs.Count ),
                ( byte ) ( b / this.ZoneIDs.Count ),
                ( byte ) ( a / this.ZoneIDs.Count ) );
        }

        #endregion
    }
}
