/*
 * Write-access rules and revision handlers for report rows. File and field rows load their parent
 * report by ID from the same DBInfo and ask that report. PDF rows ask Farm_Manager about their
 * Farm property. An AdjacentCropReport checks the contact's FarmContact on its own FarmID. The
 * three factory classes keep an IServiceProvider and resolve the matching V1 factory instance on
 * every ProcessRevision call, passing the FastUpdates list through by reference.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    #region AdjacentCropReportFile
    public static class AdjacentCropReportFile_Manager
    {
        public static bool UserHasWriteAccess(this AdjacentCropReportFile adjacentcropreportfile, Contact contact)
        {
            // The parent report is loaded by AdjacentCropReportID from the row's DBInfo, so the
            // file inherits whatever that report's check returns.
            AdjacentCropReport ft = new AdjacentCropReport(adjacentcropreportfile.DBInfo, adjacentcropreportfile.AdjacentCropReportID);
            return ft.UserHasWriteAccess(contact);
        }
    }

    #endregion
    #region AdjacentCropReportPDF
    public static class AdjacentCropReportPDF_Manager
    {
        public static bool UserHasWriteAccess(this AdjacentCropReportPDF sprayreport, Contact contact)
        {
            // PDF access comes from the farm behind the row's Farm property rather than from a
            // parent report record.
            return Farm_Manager.UserHasWriteAccess(sprayreport.Farm, contact);
        }
    }

    #endregion
    #region AdjacentCropReport
    public static class AdjacentCropReport_Manager
    {
        /// <summary>
        /// Grants access only when the contact's FarmContact on this report's farm exists, is saved
        /// in the database and is marked consultant or farmer. For example, a stored FarmContact
        /// with neither flag yields false.
        /// </summary>
        public static bool UserHasWriteAccess(this AdjacentCropReport adjacentcropreport, Contact contact)
        {
            bool ret = false;
            FarmContact fc = Farm_Manager.GetFarmContact(new Farm_Desktop(adjacentcropreport.DBInfo, adjacentcropreport.FarmID), contact);
            // Guards against a missing or never-saved FarmContact before its flags are read;
            // either case leaves ret false.
            if (fc != null && fc.ExistsInDatabase)
            {
                if (fc.IsConsultant || fc.IsFarmer)
                {
                    ret = true;
                }
            }
            return ret;
        }
    }

    #endregion
    #region CropReportField
    public static class CropReportField_Manager
    {
        public static bool UserHasWriteAccess(this CropReportField cropreportfield, Contact contact)
        {
            // A crop report field has no rule of its own; it loads the CropReport named by
            // CropReportID and returns that report's answer.
            CropReport ft = new CropReport(cropreportfield.DBInfo, cropreportfield.CropReportID);
            return ft.UserHasWriteAccess(contact);
        }
    }

    /// <summary>
    /// Receives "cropreportfield" revisions. The V1 factory is resolved from the service provider
    /// on each call, so GetRequiredService throws if it is not registered.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropreportfield")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CropReportField_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_CropReportField_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return serviceProvider.GetRequiredService<Obj_CropReportField_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    #region CropReportFile
    public static class CropReportFile_Manager
    {
        public static bool UserHasWriteAccess(this CropReportFile cropreportfile, Contact contact)
        {
            // Like the field rows, a crop report file defers to the CropReport loaded by its
            // CropReportID.
            CropReport ft = new CropReport(cropreportfile.DBInfo, cropreportfile.CropReportID);
            return ft.UserHasWriteAccess(contact);
        }
    }

    /// <summary>
    /// Receives "cropreportfile" revisions and resolves its V1 factory instance per call before
    /// forwarding the revision and FastUpdates list.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropreportfile")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CropReportFile_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_CropReportFile_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return serviceProvider.GetRequiredService<Obj_CropReportFile_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    #region CropReportPDF
    public static class CropReportPDF_Manager
    {
        public static bool UserHasWriteAccess(this CropReportPDF sprayreport, Contact contact)
        {
            // Crop report PDFs are judged by Farm_Manager against the row's Farm, not by the
            // CropReport.
            return Farm_Manager.UserHasWriteAccess(sprayreport.Farm, contact);
        }
    }

    /// <summary>
    /// Receives "cropreportpdf" revisions and forwards them to a V1 factory instance resolved from
    /// the service provider on each call.
    /// </summary>
    [Attribute_SyncObjectName_Received("cropreportpdf")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_CropReportPDF_V1_Factory1 : IObj_Factory
    {
        IServiceProvider serviceProvider;
        public Obj_CropReportPDF_V1_Factory1(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return serviceProvider.GetRequiredService<Obj_CropReportPDF_V1_Factory>().ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }
    #endregion
    #region CropReport
    #endregion
    #region FertilityPlanReportPDF
    public static class FertilityPlanReportPDF_Manager
    {
        public static bool UserHasWriteAccess(this FertilityPlanReportPDF sprayreport, Contact contact)
        {
            // Fertility plan PDFs use the same farm-based check as the other PDF rows.
            return Farm_Manager.UserHasWriteAccess(sprayreport.Farm, contact);
        }
    }

    #endregion
    #region FieldHistoryReportField
    public static class FieldHistoryReportField_Manager
    {
        public static bool UserHasWriteAccess(this FieldHistoryReportField fieldhistoryreportfield, Contact contact)
        {
            // Loads the FieldHistoryReport named by FieldHistoryReportID from the same DBInfo and
            // returns its access answer.
            FieldHistoryReport ft = new FieldHistoryReport(fieldhistoryreportfield.DBInfo, fieldhistoryreportfield.FieldHistoryReportID);
            return ft.UserHasWriteAccess(contact);
        }
    }

    #endregion
    #region FieldHistoryReportFile
    public static class FieldHistoryReportFile_Manager
    {
        public static bool UserHasWriteAccess(this FieldHistoryReportFile fieldhistoryreportfile, Contact contact)
        {
            // Field history report files share their parent report's access in the same way as the
            // field rows.
            FieldHistoryReport ft = new FieldHistoryReport(fieldhistoryreportfile.DBInfo, fieldhistoryreportfile.FieldHistoryReportID);
            return ft.UserHasWriteAccess(contact);
        }
    }

    #endregion
    #region FieldHistoryReportPDF
    public static class FieldHistoryReportPDF_Manager
    {
        public static bool UserHasWriteAccess(this FieldHistoryReportPDF sprayreport, Contact contact)
        {
            // Field history PDFs are checked against the row's Farm through Farm_Manager.
            return Farm_Manager.UserHasWriteAccess(sprayreport.Farm, contact);
        }
    }
    #endregion
}
