/*
 * Holds one map layer summary and loads the map layers that belong to it. RefreshMapLayers sends
 * the company ID, the org ID given at construction and MapLayerSummaryID. On a usable result it
 * replaces MapLayers with new MJD_MapLayer objects that copy the title, sort name, ID and the four
 * bounds.
 */
using System.ComponentModel;
using CropRecordsPCL.ServerConnection;
using JetBrains.Annotations;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_MapLayerSummary
    {
        private readonly JDConnectionInfo  connectionInfo;
        readonly MELLAREXServerConnection _serverConnection;
        private readonly string OrgID = "";
        public string MapLayerSummaryID { get; set; } = "";
        public string Title { get; set; } = "";
        public string SummaryText { get; set; } = "";
        /// <summary>
        /// MJD_Field.RefreshMapLayerSummaries does not set this, so summaries built there keep "".
        /// </summary>
        public string MapType { get; set; } = "";
        public string MapLayerName { get; set; } = "";
        public string MapLayerValue { get; set; } = "";

        [UsedImplicitly] public BindingList<MJD_MapLayer> MapLayers { get; set; } = new();


        public MJD_MapLayerSummary(JDConnectionInfo connectionInfo, string orgID)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = this.connectionInfo.ServerConnection;
            OrgID = orgID;
        }

        public async Task<bool> RefreshMapLayers()
        {
            var results = await GetJDMapLayers2Request.GetJDMapLayers2(_serverConnection, connectionInfo.CompanyID, OrgID, MapLayerSummaryID);

            // A null or error result returns false before Clear runs, so existing layers survive a
            // failed refresh.
            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            MapLayers.Clear();

            foreach (var item in results.MapLayers)
            {
                // Layers receive the connection info but no org ID; their download calls do not
                // use one.
                var ML = new MJD_MapLayer(connectionInfo);
                ML.MapLayerTitle = item.MapLayerTitle;
                ML.SortName = item.SortName;
                ML.MapLayerID = item.MapLayerID;
                ML.MinimumLatitude = item.MinimumLatitude;
                ML.MaximumLatitude = item.MaximumLatitude;
                ML.MinimumLongitude = item.MinimumLongitude;
                ML.MaximumLongitude = item.MaximumLongitude;



                MapLayers.Add(ML);
            }

            return true;
        }
    }
}
