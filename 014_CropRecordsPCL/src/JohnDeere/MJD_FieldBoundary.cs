/*
 * Holds one field boundary's ID, name and boundary text, all empty by default, together with the
 * connection info and org ID supplied at construction; MJD_Field.RefreshFieldBoundaries creates
 * and fills these objects.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;


using CropRecordsPCL;

namespace CropRecordsPCL.JohnDeere
{
    public class MJD_FieldBoundary
    {
        readonly JDConnectionInfo connectionInfo;

        public string BoundaryID { get; set; } = "";

        public string BoundaryName { get; set; } = "";

        public string BoundaryWKT { get; set; } = "";

        string OrgID = "";

        public MJD_FieldBoundary(JDConnectionInfo connectionInfo, string orgID)
        {
            this.connectionInfo = connectionInfo;
            OrgID = orgID;
        }

        public async Task<bool> GetFieldBoundaryShpZip(FilePathApp destinationPath)
        {
            return false;
        }
    }
}
