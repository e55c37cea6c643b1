/*
 * Row view model for one work order in the assign-to-job dialog. SetApp must be called before
 * display. It stores the context and the work order, then fills the JobType, WorkOrderDate and
 * ContactName strings that the row binds to. IsChecked records the user's tick. The parent view
 * model reads IsChecked and the fieldWorkOrder field to find the chosen job.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using CsvHelper;
using System;
using System.Dynamic;
using System.Windows;

namespace DalbeZo.Views.VariableRate
{
    public class VariableRatePrescriptionControlAssignToJob_Job_ViewModel : ViewModelBase
    {
        public VariableRatePrescriptionControlAssignToJob_Job_ViewModel()
        {

        }
        private Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Public field read by the parent view model when a job is picked.
        /// </summary>
        public FieldWorkOrder fieldWorkOrder;
        public string JobType
        {
            get { return jobType; }
            set
            {
                jobType = value;
                RaisePropertyChanged("JobType");
            }
        }
        private string jobType = "";
        public string WorkOrderDate
        {
            get { return workOrderDate; }
            set
            {
                workOrderDate = value;
                RaisePropertyChanged("WorkOrderDate");
            }
        }
        private string workOrderDate = "";
        public string ContactName
        {
            get { return contactName; }
            set
            {
                contactName = value;
                RaisePropertyChanged("ContactName");
            }
        }
        private string contactName = "";

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
        private bool isChecked = false;


        /// <summary>
        /// Fills all three display strings at once. The work order, its FarmContact and that
        /// contact's Contact must all be non-null, or this method throws.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, FieldWorkOrder fieldWorkOrder)
        {
            this.App = app;
            this.farm = farm;
            this.clientDeviceUser = clientDeviceUser;
            this.fieldWorkOrder = fieldWorkOrder;
            
            // Any work order not flagged as a seed order is labelled a fertilizer job.
            JobType = fieldWorkOrder.IsSeedWorkOrder ? "Seed Job" : "Fertilizer Job";
            // The stored date is converted to local time and shown in the current culture's long
            // date format.
            WorkOrderDate = fieldWorkOrder.WorkOrderDate.ToLocalTime().ToLongDateString();
            ContactName = fieldWorkOrder.FarmContact.Contact.FullName;
        }
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionControlAssignToJob_Job_View);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
