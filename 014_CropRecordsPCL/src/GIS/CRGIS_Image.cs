/*
 * Data record for a geotagged image: position, accuracy, identifiers and storage location, plus a
 * display callback and a color. Its only behavior is formatting.
 */
using SkiaSharp;
using System;

namespace CropRecordsPCL.GIS
{
    public class CRGIS_Image
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double GPSAccuracy { get; set; }
        public float Height { get; set; }
        public Guid ImageID { get; set; } = Guid.Empty;
        public string LocationTaken { get; set; } = string.Empty;
        public long LocalTimeTicks { get; set; }

        /// <summary>
        /// Formats LocalTimeTicks with the current culture's long date pattern; zero ticks gives
        /// the date of DateTime.MinValue.
        /// </summary>
        public string DateTaken
        {
            get
            {
                return new DateTime(this.LocalTimeTicks).ToString("D");
            }
        }

        public int ImageSpacing { get; set; }
        public Action<CRGIS_Image> DisplayImage { get; set; }
        public string BucketName { get; set; } = string.Empty;
        public string ImagePath { get; set; } = string.Empty;
        public SKColor Color { get; set; } = SKColors.White;

        /// <summary>
        /// String conversion yields LocationTaken, which is empty by default.
        /// </summary>
        public override string ToString()
        {
            return this.LocationTaken;
        }
    }
}
