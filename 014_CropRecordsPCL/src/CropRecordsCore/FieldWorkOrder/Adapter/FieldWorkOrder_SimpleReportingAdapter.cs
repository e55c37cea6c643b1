/*
 * Keeps one done/not-done flag in step with the reporting work orders of a field, company, season
 * and report type. SetField stores that context and loads the orders from the field repository; an
 * order completed with or without changes sets the flag, and the contact names on its operations
 * become CompletedBy. Setting Done to true completes an existing order or creates one, then
 * reloads; setting it false deletes every order and its operations. SetField must run before Done
 * is set, because both paths read the stored field and contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [CropRecordsPCL.SRDITransient]
    public class FieldWorkOrder_SimpleReportingAdapter
    {
        private IFieldRepository _fieldRepository;
        private IFieldWorkOrderRepository _fieldWorkOrderRepository;
        ICompany company;
        IFarm farm;
        IField _field;
        string season;
        string reportType;
        Guid SourceScreen;
        IFarmContact farmContact;
        public FieldWorkOrder_SimpleReportingAdapter(IFieldRepository fieldRepository, IFieldWorkOrderRepository fieldWorkOrderRepository)
        {
            _fieldRepository = fieldRepository;
            _fieldWorkOrderRepository = fieldWorkOrderRepository;
            season = "";
            reportType = "";
            SourceScreen = Guid.Empty;
            CompletedBy = "";
        }

        /// <summary>
        /// Backing value for Done. Loading and clearing write it directly, so they never trigger
        /// the setter's repository changes.
        /// </summary>
        bool done;

        public bool Done
        {
            get { return done; }

            set
            {
                // Only a real change acts, so setting true twice cannot create or complete a
                // second order.
                if (done != value)
                {
                    done = value;
                    if (done)
                        SetComplete(SourceScreen);
                    else
                        SetNotComplete(SourceScreen);
                }
            }
        }

        public string CompletedBy { get; set; }


        public void SetField(ICompany company, IFarm farm, IField field, IFarmContact farmContact, string season, string reportType, Guid sourceScreen)
        {
            this.company = company;
            this.farm = farm;
            _field = field;
            this.farmContact = farmContact;
            this.season = season;
            this.reportType = reportType;
            SourceScreen = sourceScreen;
            // Loading here means Done and CompletedBy reflect stored orders before any caller
            // reads or sets them.
            LoadFieldWorkOrders();
        }

        private void LoadFieldWorkOrders()
        {

            List<string> contactNames = new List<string>();
            var fieldWorkOrders = _fieldRepository.ReportingJobs(_field, company, season, reportType, Guid.Empty);
            //available work Orders
            bool completed = false;
            foreach (IFieldWorkOrder fieldWorkOrder in fieldWorkOrders)
            {
                // Incomplete orders add no names and do not set the flag.
                if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                {
                    completed = true;
                    foreach (var fieldOperationsType in fieldWorkOrder.IFieldOperations())
                    {
                        var fo = fieldOperationsType.IFarmContact;
                        if (fo == null)
                            continue;
                        var c = fo.IContact;
                        if (c == null)
                            continue;
                        string cn = c.FullName;

                        // Empty names are skipped; the list keeps one copy of each name.
                        if (cn == "")
                            continue;
                        if (!contactNames.Contains(cn))
                        {
                            contactNames.Add(cn);

                        }
                    }
                }

            }

            // Example: order A, completed, has operations by "Beta" and "Alpha", and order B is
            // not completed; done becomes true and CompletedBy becomes "Alpha,Beta".
            done = completed;
            contactNames.Sort();
            // With no named contacts this is an empty string; names are separated by a comma with
            // no space.
            CompletedBy = string.Join(",", contactNames);
        }
        private void SetNotComplete(Guid sourceScreen)
        {
            //available work Orders
            var fieldWorkOrders = _fieldRepository.ReportingJobs(_field, company, season, reportType, Guid.Empty);
            foreach (var fieldWorkOrder in fieldWorkOrders)
            {

                // Each order's operations are deleted before the order itself.
                foreach (var fieldOperationsType in fieldWorkOrder.IFieldOperations())
                    fieldOperationsType.Delete();
                //delete workorder
                fieldWorkOrder.Delete(sourceScreen);
            }
            // Cleared directly with no reload, since every order was just deleted.
            done = false;
            CompletedBy = "";
        }
        private void SetComplete(Guid sourceScreen)
        {
            //available work Orders
            var fieldWorkOrders = _fieldRepository.ReportingJobs(_field, company, season, reportType, Guid.Empty);
            bool completed = false;
            foreach (var fieldWorkOrder in fieldWorkOrders)
            {
                if (fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges)
                {
                    completed = true;
                }
            }

            // If any order is already completed, nothing is changed or reloaded.
            if (!completed)
            {
                if (fieldWorkOrders.Count > 0)
                {
                    //there is a work order for this, it just may not be marked as completed
                    foreach (var fieldWorkOrder in fieldWorkOrders)
                    {
                        if (!(fieldWorkOrder.Completed || fieldWorkOrder.CompletedWithChanges))
                        {

                            // Only the first incomplete order is completed; the break leaves the
                            // rest as they are.
                            fieldWorkOrder.CompletedWorkOrderAsRecommended(farmContact.FarmContactID,sourceScreen);
                            break;
                        }
                        
                    }
                }
                else
                {


                    //need to add a new one
                    var fieldWorkOrder = _fieldWorkOrderRepository.CreateNew();
                    fieldWorkOrder.FieldID = _field.FieldID;
                    fieldWorkOrder.FarmContactID = farmContact.FarmContactID;
                    // Which approval flag is set depends on whether the stored contact is a
                    // consultant.
                    if (farmContact.IsConsultant)
                        fieldWorkOrder.ApprovedByConsultant = true;
                    else
                        fieldWorkOrder.ApprovedByFarmer = true;
                    fieldWorkOrder.IsReportingWorkOrder = true;
                    fieldWorkOrder.Season = season;
                    fieldWorkOrder.WorkOrderSubType = reportType;
                    // The new order is saved first, and then completed in a separate call.
                    fieldWorkOrder.Save(SourceScreen);

                    fieldWorkOrder.CompletedWorkOrderAsRecommended(farmContact.FarmContactID, sourceScreen);

                }
                // Reloading recomputes done and CompletedBy from the repository after the change.
                LoadFieldWorkOrders();
            }
        }
    }
}
