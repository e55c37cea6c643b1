/*
 * Lists the farm's crop plantings for one crop year as checkable rows and creates a harvest work
 * order for each checked row on request. SetApp must run first: it stores the app, user, farm and
 * year, resolves the current user's farm contact and fills Fields through LoadFields. The
 * selection commands only flip IsChecked on rows that pass a Seeded, Harvested or HasHarvestJobs
 * test. CreateJobsCommand then reads the checked rows, saves a FieldWorkOrder and a linked
 * FieldWorkOrderHarvest for each, and closes the parent window.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
namespace DalbeZo.Views.FarmView
{
    public class CreateHarvestJobs_ViewModel : ViewModelBase
    {
        public override Type WPFViewType() { return typeof(CreateHarvestJobs_View); }
        /// <summary>
        /// Rows bound to the view. Fields is never cleared, so each SetApp call appends another
        /// full set of rows after any already present.
        /// </summary>
        public BindingList<CreateHarvestJobs_Field_ViewModel> Fields { get; set; } = new BindingList<CreateHarvestJobs_Field_ViewModel>();
        /// <summary>
        /// Defaults to the current calendar year until SetApp replaces it.
        /// </summary>
        private int cropYear = DateTime.Now.Year;
        private Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;
        private DBInfo dbinfo;
        /// <summary>
        /// Links this farm to the signed-in user's contact. CreateJobsCommand stamps its ID on
        /// every new work order and uses it to choose which approval flag to set.
        /// </summary>
        private FarmContact farmContact;
        public CreateHarvestJobs_ViewModel()
        {
            HeaderText = "Harvest Jobs";
        }
        /// <summary>
        /// Call this before any command runs: farm, dbinfo and farmContact, which the commands
        /// read, are only assigned here.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser,  Farm_Desktop farm, int cropYear)
        {

            App = app;
            this.farm = farm;

            this.clientDeviceUser = clientDeviceUser;
            this.cropYear = cropYear;
            dbinfo = farm.DBInfo;
            // Resolved once, so every work order created later carries the contact that was
            // current when the view was set up.
            farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
            LoadFields();
        }
        /// <summary>
        /// Builds one row view model per crop planting the farm has for cropYear. Each row gets the
        /// same app, user and farm plus its own planting.
        /// </summary>
        private void LoadFields()
        {
            
            List<CropPlanting> cropPlantings = Farm_Manager.GetCropPlantingsForCropYear(farm, cropYear);
            foreach (CropPlanting cp in cropPlantings)
            {
                CreateHarvestJobs_Field_ViewModel fieldView = new CreateHarvestJobs_Field_ViewModel();
                fieldView.SetApp(App, clientDeviceUser,farm, cp);
                Fields.Add(fieldView);
            }
        }


        /// <summary>
        /// Each get builds a new DelegateCommand. The guard means only rows that actually change
        /// have their IsChecked setter called.
        /// </summary>
        public ICommand SelectAllCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.IsChecked == false)
                            {
                                item.IsChecked = true;
                            }
                        }
                    });
            }
        }

        public ICommand SelectNoneCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.IsChecked == true)
                            {
                                item.IsChecked = false;
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Checks rows whose Seeded flag is false and leaves seeded rows untouched.
        /// UnSelectUnSeededFieldsCommand clears exactly that same group.
        /// </summary>
        public ICommand SelectUnSeededFieldsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.Seeded == false && item.IsChecked == false)
                            {
                                item.IsChecked = true;
                            }
                        }
                    });
            }
        }

        public ICommand UnSelectUnSeededFieldsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.Seeded == false && item.IsChecked == true)
                            {
                                item.IsChecked = false;
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Checks rows already marked Harvested. UncheckHarvestedCommand clears only those rows, so
        /// other selections survive.
        /// </summary>
        public ICommand CheckHarvestedFieldsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.Harvested == true && item.IsChecked == false)
                            {
                                item.IsChecked = true;
                            }
                        }
                    });
            }
        }

        public ICommand UncheckHarvestedCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.Harvested == true && item.IsChecked == true)
                            {
                                item.IsChecked = false;
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Targets rows that have harvest jobs but are not yet harvested. For example,
        /// HasHarvestJobs true, Harvested false and IsChecked false becomes checked, while a
        /// harvested row with jobs is skipped.
        /// </summary>
        public ICommand CheckFieldsWithHarvestJobsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.HasHarvestJobs == true && item.Harvested == false && item.IsChecked == false)
                            {
                                item.IsChecked = true;
                            }
                        }
                    });
            }
        }

        public ICommand UnCheckFieldsWithHarvestJobs
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.HasHarvestJobs == true && item.Harvested == false && item.IsChecked == true)
                            {
                                item.IsChecked = false;
                            }
                        }
                    });
            }
        }


        /// <summary>
        /// Creates one harvest work order per checked row, then closes the window even when nothing
        /// was checked. Rows that already have harvest jobs are treated the same way, so selecting
        /// them adds a further order.
        /// </summary>
        public ICommand CreateJobsCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        foreach (CreateHarvestJobs_Field_ViewModel item in Fields)
                        {
                            if (item.IsChecked == true)
                            {
                                // Reloads the planting by its ID through dbinfo. The order's
                                // acres, field and region are copied from this loaded record.
                                CropPlanting cp = new CropPlanting(dbinfo, item.cropPlanting.CropPlantingID);
                                FieldWorkOrder wo = new FieldWorkOrder(dbinfo);
                                wo.IsHarvestWorkOrder = true;
                                wo.FarmContactID = farmContact.FarmContactID;
                                wo.CropPlantingID = cp.CropPlantingID;
                                wo.Acres = cp.Acres;
                                wo.FieldID = cp.FieldID;
                                wo.FieldRegionID = cp.FieldRegionID;
                                // Reloads the contact so the stored IsConsultant and IsFarmer
                                // flags decide approval. Consultant takes precedence when both are
                                // true; when neither is set, the order is saved with no approval
                                // flag.
                                FarmContact fc = new FarmContact(dbinfo, farmContact.FarmContactID);
                                if (fc.IsConsultant == true)
                                {
                                    wo.ApprovedByConsultant = true;
                                }
                                else if (fc.IsFarmer == true)
                                {
                                    wo.ApprovedByFarmer = true;
                                }

                                // The harvest detail is linked through wo.FieldWorkOrderID, so it
                                // is created only after the order itself has been saved.
                                wo.Save();
                                FieldWorkOrderHarvest fwoh = new FieldWorkOrderHarvest(farm.DBInfo);
                                fwoh.FieldWorkOrderID = wo.FieldWorkOrderID;
                                // Every order created here gets the same fixed operation type.
                                fwoh.HarvestOperationType = "Harvest";
                                fwoh.Save();
                            }
                        }

                        CloseParentWindow();
                    });
            }
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
