/*
 * Describes one field operation and can fetch two things about it: a shape zip file written to a
 * given path, and its list of measurement types. Both calls use the company ID from the connection
 * info and FieldOperationID, so that ID must be set first. The measurement request also sends the
 * org ID captured at construction. Dates default to DateTime.MinValue until
 * MJD_Field.RefreshFieldOperations fills them.
 */
using System.ComponentModel;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using JetBrains.Annotations;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_FieldOperation
    {
        private readonly JDConnectionInfo connectionInfo;
        readonly MELLAREXServerConnection _serverConnection;
        private readonly string OrgID = "";
        public string FieldOperationID { get; set; } = "";

        public string FieldOperationType { get; set; } = "";

        public string AdaptMachineType { get; set; } = "";

        public string CropSeason { get; set; } = "";

        public DateTime ModifiedTime { get; set; } = DateTime.MinValue;

        public DateTime StartDate { get; set; } = DateTime.MinValue;

        public DateTime EndDate { get; set; } = DateTime.MinValue;


        [UsedImplicitly]
        public BindingList<MJD_FieldOperationMeasurementType> FieldOperationMeasurementTypes { get; set; } = new();


        public MJD_FieldOperation(JDConnectionInfo connectionInfo, string orgID)
        {
            this.connectionInfo = connectionInfo;
            _serverConnection = this.connectionInfo.ServerConnection;
            OrgID = orgID;
        }

        /// <summary>
        /// Passes the request's bool straight through to the caller; the org ID is not part of this
        /// request.
        /// </summary>
        public async Task<bool> GetFieldOperationShpZip(FilePathApp destinationPath)
        {
            var status = await GetJDFieldOperationShpZip2Request.GetJDFieldOperationShpZip2
                (_serverConnection, connectionInfo.CompanyID, FieldOperationID, destinationPath);

            return status;
        }

        /// <summary>
        /// Returns false and keeps the current list on a null or error result. Otherwise it
        /// replaces the list with one entry per returned measurement type, and each entry gets this
        /// operation's connection info and org ID.
        /// </summary>
        public async Task<bool> RefreshFieldOperationMeasurementTypes()
        {
            var results =
                await GetJDFieldOperationMeasurementTypes2Request.GetJDFieldOperationMeasurementTypes2(_serverConnection,
                    connectionInfo.CompanyID, OrgID, FieldOperationID);

            if (results == null)
            {
                return false;
            }

            if (results.Errors)
            {
                return false;
            }

            FieldOperationMeasurementTypes.Clear();

            foreach (var item in results.MeasurementTypes)
            {
                var FOMT = new MJD_FieldOperationMeasurementType(connectionInfo, OrgID);
                FOMT.MeasurementName = item.MeasurementName;
                FOMT.MeasurementCategory = item.MeasurementCategory;

                FieldOperationMeasurementTypes.Add(FOMT);
            }

            return true;
        }
    }
}
