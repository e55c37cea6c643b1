/*
 * View model for a dialog that lists the open seeding and fertilizer work orders of one crop
 * planting and lets the user pick one. SetApp must be called first. It stores the context, looks
 * up the farm contact and calls LoadJobs, which fills Jobs with one row view model per work order.
 * AddToJobCommand copies the work order of the first checked row into SelectedFieldWorkOrder and
 * closes the parent window. The caller reads that property afterwards.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using CsvHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate
{
    using CropRecordsClientDB;
    using CropRecordsWPF;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;

    public class VariableRatePrescriptionControlAssignToJob_ViewModel : ViewModelBase
    {
        private Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;
        private CropPlanting cropPlanting;
        private CropRecordsClientDB.DBInfo dbinfo;
        private FarmContact farmContact;
        /// <summary>
        /// Initialised at declaration and cleared in place by LoadJobs, so a binding to this list
        /// keeps seeing the same instance.
        /// </summary>
        public BindingList<VariableRatePrescriptionControlAssignToJob_Job_ViewModel> Jobs { get; set; } = new BindingList<VariableRatePrescriptionControlAssignToJob_Job_ViewModel>();
        FieldWorkOrder selectedFieldWorkOrder;
        public FieldWorkOrder SelectedFieldWorkOrder
        {
            get { return selectedFieldWorkOrder; }
            set { selectedFieldWorkOrder = value; }
        }

        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionControlAssignToJob_View);
        }

        public VariableRatePrescriptionControlAssignToJob_ViewModel()
        {
            HeaderText = "";
        }
        
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, CropPlanting cropPlanting)
        {
            this.App = app;
            this.farm = farm;
            this.clientDeviceUser = clientDeviceUser;
            this.cropPlanting = cropPlanting;
            // SetApp uses farm.DBInfo and clientDeviceUser.Contact, so both arguments must be
            // non-null.
            dbinfo = farm.DBInfo;
            farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
            LoadJobs();
        }

        private void LoadJobs()
        {
            Jobs.ClearBindingList();
            // Seeding orders are taken before fertilizer orders. An order that appears in both
            // lists is kept once, tracked through addedIds. Orders whose Open flag is false are
            // dropped.
            List<FieldWorkOrder> seedFWO = CropPlantingManager.FieldWorkOrdersWithSeeding(cropPlanting);
            List<FieldWorkOrder> fertFWO = CropPlantingManager.FieldWorkOrdersWithFertilizer(cropPlanting);
            List<FieldWorkOrder> allFWOs = new List<FieldWorkOrder>();
            List<Guid> addedIds = new List<Guid>();
            foreach (FieldWorkOrder fwo in seedFWO)
            {
                if (fwo.Open && !addedIds.Contains(fwo.FieldWorkOrderID))
                {
                    addedIds.Add(fwo.FieldWorkOrderID);
                    allFWOs.Add(fwo);
                }
            }
            foreach (FieldWorkOrder fwo in fertFWO)
            {
                if (fwo.Open && !addedIds.Contains(fwo.FieldWorkOrderID))
                {
                    addedIds.Add(fwo.FieldWorkOrderID);
                    allFWOs.Add(fwo);
                }
            }
            // Orders are sorted by WorkOrderDate, newest first. OrderByDescending is stable, so
            // orders with equal dates keep the seed-then-fertilizer order.
            allFWOs = allFWOs.OrderByDescending(e => e.WorkOrderDate).ToList();
            foreach (FieldWorkOrder fwo in allFWOs)
            {
                // Each row gets this view model's App and the same device user and farm.
                VariableRatePrescriptionControlAssignToJob_Job_ViewModel vm = new VariableRatePrescriptionControlAssignToJob_Job_ViewModel();
                vm.SetApp(this.App, clientDeviceUser, farm, fwo);
                Jobs.Add(vm);
            }
        }
        public ICommand AddToJobCommand
        {
            get
            {
                return new DelegateCommand(new Func<Task>(async () =>
                {
                    // Several rows may be checked, but only the first checked row in list order is
                    // used. That row is the newest by date among those checked.
                    var selectedJobs = Jobs.Where(t => t.IsChecked).ToList();
                    // With no row checked, the window still closes and SelectedFieldWorkOrder
                    // keeps its previous value.
                    if (selectedJobs.Count > 0)
                    {
                        SelectedFieldWorkOrder = selectedJobs[0].fieldWorkOrder;
                        CloseParentWindow();
                    }
                    CloseParentWindow();

                }));
            }
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
