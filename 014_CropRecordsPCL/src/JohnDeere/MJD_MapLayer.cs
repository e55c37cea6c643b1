/*
 * Describes one map layer with a title, a sort name and a latitude/longitude bounding box, and
 * downloads either an image or a KMZ file for it to a destination path. Both downloads send the
 * company ID and MapLayerID and return the request's bool unchanged.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_MapLayer
    {
        readonly JDConnectionInfo connectionInfo;
        readonly MELLAREXServerConnection _serverConnection;
        /// <summary>
        /// Unlike the other strings, this has no initializer, so it is null until
        /// MJD_MapLayerSummary.RefreshMapLayers sets it.
        /// </summary>
        public string MapLayerID { get; set; }

        public string MapLayerTitle { get; set; } = "";

        public string SortName { get; set; } = "";

        public double MinimumLatitude { get; set; }

        public double MaximumLatitude { get; set; }

        public double MinimumLongitude { get; set; }

        public double MaximumLongitude { get; set; }


        public MJD_MapLayer(JDConnectionInfo connectionInfo)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = this.connectionInfo.ServerConnection;
        }


        public async Task<bool> GetMapLayerImage(FilePathApp destinationPath)
        {
            var status = await GetJDMapLayerImage2Request.GetJDMapLayerImage2
                (_serverConnection, connectionInfo.CompanyID, MapLayerID, destinationPath);

            return status;
        }

        public async Task<bool> GetMapLayerKMZ(FilePathApp destinationPath)
        {
            var status = await GetJDMapLayerKmz2Request.GetJDMapLayerKmz2(_serverConnection, connectionInfo.CompanyID, MapLayerID,
                destinationPath);

            return status;
        }
    }
}
