/*
 * Represents one field and loads three kinds of child data for it from the server on demand: map
 * layer summaries, field operations and field boundaries. Each Refresh method sends the company
 * ID, the org ID given at construction and JDFieldID to a static request. It returns false if the
 * result is null or flagged with errors; otherwise it clears the matching BindingList and refills
 * it. Every child it creates gets the same connection info and org ID, so the child can make its
 * own further requests. JDFieldID must be set before any refresh, because the constructor leaves
 * it empty.
 */
using System.ComponentModel;
using Newtonsoft.Json;

using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;


namespace CropRecordsPCL.JohnDeere
{
    public class MJD_Field
    {
        readonly JDConnectionInfo _connectionInfo;
        readonly string _jdOrgId;

        /// <summary>
        /// Read once from the connection info in the constructor, whereas CompanyID is read again
        /// from _connectionInfo on every request.
        /// </summary>
        readonly MELLAREXServerConnection _serverConnection;

        private MJD_Farm farm;

        public string JDFieldID { get; set; } = "";

        public string JDFieldName { get; set; } = "";

        /// <summary>
        /// Farms and Boundaries have no initializer, so they stay null until something assigns
        /// them; no method in this class fills them.
        /// </summary>
        public List<MJD_Farm> Farms { get; set; }

        public List<MJD_Boundary> Boundaries { get; set; }

        public List<MJD_Client> Clients = new();

        public BindingList<MJD_MapLayerSummary> MapLayerSummaries { get; set; } = new();

        public BindingList<MJD_FieldOperation> FieldOperations { get; set; } = new();

        public BindingList<MJD_FieldBoundary> FieldBoundaries { get; set; } = new();

        public MJD_Field(JDConnectionInfo connectionInfo, string orgID, MJD_Farm farm)
        {
            _connectionInfo = connectionInfo;
            _serverConnection = _connectionInfo.ServerConnection;
            _jdOrgId = orgID;

            this.farm = farm;
        }


        /// <summary>
        /// On a null or error result, the existing MapLayerSummaries are left exactly as they were.
        /// The list is cleared only after a usable result arrives, so a failed refresh never
        /// empties it.
        /// </summary>
        public async Task<bool> RefreshMapLayerSummaries()
        {
            var results = await GetJDMapLayerSummaries2Request.GetJDMapLayerSummaries2(_serverConnection,
                _connectionInfo.CompanyID, _jdOrgId, JDFieldID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            MapLayerSummaries.Clear();

            foreach (var item in results.MapLayerSummaries)
            {
                // MapType is not copied here, so each new summary keeps its default empty MapType.
                var ML = new MJD_MapLayerSummary(_connectionInfo, _jdOrgId)
                {
                    MapLayerName = item.MapLayerName,
                    MapLayerSummaryID = item.MapLayerSummaryID,
                    MapLayerValue = item.MapLayerValue,
                    Title = item.Title,
                    SummaryText = item.SummaryText
                };

                MapLayerSummaries.Add(ML);
            }

            return true;
        }

        public async Task<bool> RefreshFieldOperations()
        {
            var results = await GetJDFieldOperationsRequest.GetJDFieldOperations(_serverConnection,
                _connectionInfo.CompanyID, _jdOrgId, JDFieldID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            FieldOperations.Clear();

            foreach (var item in results.FieldOperations)
            {
                var FO = new MJD_FieldOperation(_connectionInfo, _jdOrgId)
                {
                    FieldOperationID = item.FieldOperationID,
                    FieldOperationType = item.FieldOperationType,
                    AdaptMachineType = item.AdaptMachineType,
                    CropSeason = item.CropSeason,
                    ModifiedTime = item.ModifiedTime,
                    StartDate = item.StartDate,
                    EndDate = item.EndDate
                };

                FieldOperations.Add(FO);
            }

            return true;
        }

        /// <summary>
        /// Same check-then-replace flow as the other refreshes; only the ID, the name and the
        /// boundary string are copied onto each new boundary.
        /// </summary>
        public async Task<bool> RefreshFieldBoundaries()
        {
            var results = await GetJDFieldBoundaries2Request.GetJDFieldBoundaries2(_serverConnection,
                _connectionInfo.CompanyID, _jdOrgId, JDFieldID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            FieldBoundaries.Clear();

            foreach (var item in results.FieldBoundaries)
            {
                var FB = new MJD_FieldBoundary(_connectionInfo, _jdOrgId)
                {
                    BoundaryID = item.BoundaryID,
                    BoundaryName = item.BoundaryName,
                    BoundaryWKT = item.BoundaryWKT,
                };

                FieldBoundaries.Add(FB);
            }

            return true;
        }
    }
}
