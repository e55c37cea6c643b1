/*
 * Holds display text for a field work order and has two ways to fill it. SetFieldWorkOrder reads a
 * stored order: its ID, its seed-or-fertilizer kind, its local date and its creator's name.
 * SetFieldWorkOrderCustom takes only a job type name, and leaves fieldWorkOrder null and ID
 * Guid.Empty to mark that no stored order lies behind the text. Both paths set App and the user
 * first and assign the strings through setters that raise change notices.
 */
using System;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views
{
    public class FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel : ViewModelBase
    {

        #region "ID"
        /// <summary>
        /// Guid.Empty both before any setup call and after SetFieldWorkOrderCustom; only
        /// SetFieldWorkOrder gives it a real value.
        /// </summary>
        private Guid fieldWorkOrderID = Guid.Empty;
        public override Guid ID
        {
            get
            {
                return fieldWorkOrderID;
            }
        }
        #endregion "ID"


        #region "JobType"
        private string jobType = "";
        public string JobType
        {
            get
            {
                return jobType;
            }
            set
            {
                jobType = value;
                base.RaisePropertyChanged("JobType");
            }
        }
        #endregion "JobType"

        #region "JobDate"
        private string jobDate = "";
        public string JobDate
        {
            get
            {
                return jobDate;
            }
            set
            {
                jobDate = value;
                base.RaisePropertyChanged("JobDate");
            }
        }
        #endregion "JobDate"


        #region "CreatedBy"
        private string createdBy = "";
        public string CreatedBy
        {
            get
            {
                return createdBy;
            }
            set
            {
                createdBy = value;
                base.RaisePropertyChanged("CreatedBy");
            }
        }
        #endregion "CreatedBy"




        public FieldVariableRatePrescriptions_AddNew_FieldWorkOrder_View_ViewModel()
        {

        }


        private DBInfo dbinfo;
        public FieldWorkOrder fieldWorkOrder;
        private ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Precondition: fieldWorkOrder and its FarmContact.Contact must be non-null, since the
        /// chain is read with no checks.
        /// </summary>
        public void SetFieldWorkOrder(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrder fieldWorkOrder)
        {

            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.fieldWorkOrder = fieldWorkOrder;

            fieldWorkOrderID = fieldWorkOrder.FieldWorkOrderID;
            dbinfo = fieldWorkOrder.DBInfo;


            // Any order that isn't a seed order is labelled "Fertilizer Job", whatever other kind
            // it may be.
            JobType = fieldWorkOrder.IsSeedWorkOrder ? "Seed Job" : "Fertilizer Job";
            // The stored date goes through ToLocalTime before formatting; a DateTime of
            // unspecified kind is treated as UTC there. The long date format follows the current
            // culture.
            JobDate = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString();
            CreatedBy = fieldWorkOrder.FarmContact.Contact.FullName;

        }


        /// <summary>
        /// Used when the job type has no stored order behind it. JobDate and CreatedBy are blanked
        /// so values left by an earlier SetFieldWorkOrder call don't linger.
        /// </summary>
        public void SetFieldWorkOrderCustom(CropRecordsApp app, ClientDeviceUser clientDeviceUser, string jobType)
        {

            App = app;
            this.clientDeviceUser = clientDeviceUser;
            fieldWorkOrder = null;

            fieldWorkOrderID = Guid.Empty;

            JobType = jobType;
            JobDate = "";
            CreatedBy = "";

        }


        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
