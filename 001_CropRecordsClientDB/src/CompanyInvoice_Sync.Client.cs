/*
 * Turns a stored company invoice into its version 1 sync object for an outgoing revision.
 * GetSyncObject loads the invoice by the revision's RowID and ToSyncObject copies its fields onto
 * an Obj_CompanyInvoice_V1. For a deleted invoice or a deleted revision only the ID is filled, so
 * the payload identifies the row without its content.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("companyinvoices")]
    public class CompanyInvoice_Sync : IObj_Sync
    {
        public CompanyInvoice_Sync()
        {
            ObjectName = "companyinvoice";
            ObjectNamePlural = ObjectName + "s";

            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // When no row exists, Load leaves a cleared object whose ID is the requested one.
            CompanyInvoice companyInvoice = new CompanyInvoice(revision.DBInfo, revision.RowID);
            companyInvoice.CompanyInvoiceID = revision.RowID; //Could be a New CompanyInvoice
            return ToSyncObject(companyInvoice, revision);
        }

        public object ToSyncObject(CompanyInvoice companyInvoice, Revision revision)
        {
            object val = null;
            try
            {
                Obj_CompanyInvoice_V1 cs1 = new Obj_CompanyInvoice_V1();

                cs1.CompanyInvoiceID = companyInvoice.CompanyInvoiceID;

                // Either deletion flag suppresses every field but the ID; the others keep the sync
                // object's defaults.
                if (!companyInvoice.Deleted && !revision.Deleted)
                {
                    cs1.CompanyID = companyInvoice.CompanyID;
                    cs1.GrowerID = companyInvoice.GrowerID;
                    cs1.InvoiceJSON = companyInvoice.InvoiceJson;
                    cs1.InvoiceDateTicks = companyInvoice.InvoiceDateTicks;
                    cs1.InvoiceDescription = companyInvoice.InvoiceDescription;
                    cs1.Released = companyInvoice.Released;
	                cs1.InvoiceType = companyInvoice.InvoiceType;
                    cs1.Season = companyInvoice.Season;
                }

                val = cs1;
            }
            catch
            {
            }

            // Null when anything above threw, so callers must handle a missing object.
            return val;
        }
    }
}
