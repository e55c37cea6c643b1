/*
 * Request payload for the cropped-tile call: a list of tile paths, a crop box and output options.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLidarCroppedTile_V2RequestDTO
    {
        public int Epsgprojection { get; set; }
        public bool GenerateADMSFriendlyTiles { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can Add without creating one.
        /// </summary>
        public List<string> HugeTiles__filenamePath { get; set; } = new List<string>();
        public string FieldRoot__text { get; set; } = string.Empty;
        /// <summary>
        /// Each minimum default is larger than its maximum (91 over -91, 181 over -181), so a box
        /// left unset is inverted.
        /// </summary>
        public Double CroppedBoundary_maxX__4326 { get; set; } = -91;
        public Double CroppedBoundary_minX__4326 { get; set; } = 91;
        public Double CroppedBoundary_maxY__4326 { get; set; } = -181;
        public Double CroppedBoundary_minY__4326 { get; set; } = 181;
    }
}
