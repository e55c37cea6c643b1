/*
 * A list row for creating harvest jobs, showing one crop planting's field, crops and harvest
 * status, with a checkbox for whether to select it. SetApp must be called first, because every
 * property is filled from the planting passed to it. It marks the planting as seeded or harvested
 * only when the matching completion percentage is exactly 100. It then looks for any harvest work
 * order that neither the farmer nor the consultant cancelled. From these facts it picks one status
 * text and a default checkbox state. Each setter raises a property-changed notification so bound
 * controls refresh.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView
{
    /// <summary>
    /// Interaction logic for CreateHarvestJobs_Field_View.xaml
    /// </summary>
    public partial class CreateHarvestJobs_Field_View : UserControl
    {
        public CreateHarvestJobs_Field_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Row view model for one crop planting. It holds no logic outside SetApp, so its values stay
    /// fixed until SetApp runs again.
    /// </summary>
    public class CreateHarvestJobs_Field_ViewModel : ViewModelBase
    {
        #region Fields
        Farm_Desktop farm = null;
        ClientDeviceUser clientDeviceUser = null;
        /// <summary>
        /// The planting this row describes, kept public so the code that owns the list can tell
        /// which planting a checked row refers to.
        /// </summary>
        public CropPlanting cropPlanting = null;
        private string fieldName = "";
        private string cropName = "";
        private string fieldStatus = "";
        private bool isChecked = false;
        private bool seeded = false;
        private bool harvested = false;
        private bool hasHarvestJobs = false;
        #endregion Fields

        #region Properties
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
                this.RaisePropertyChanged(nameof(FieldName));
            }
        }

        public string CropName
        {
            get
            {
                return cropName;
            }
            set
            {
                cropName = value;
                this.RaisePropertyChanged(nameof(CropName));

            }
        }

        public string FieldStatus
        {
            get
            {
                return fieldStatus;
            }
            set
            {
                fieldStatus = value;
                this.RaisePropertyChanged(nameof(FieldStatus));
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                isChecked = value;
                this.RaisePropertyChanged(nameof(IsChecked));
            }
        }

        public bool Seeded
        {
            get { return seeded; }
            set
            {
                seeded = value;
                this.RaisePropertyChanged(nameof(Seeded));
            }
        }

        public bool Harvested
        {
            get { return harvested; }
            set
            {
                harvested = value;
                this.RaisePropertyChanged(nameof(Harvested));
            }
        }

        public bool HasHarvestJobs
        {
            get { return hasHarvestJobs; }
            set
            {
                hasHarvestJobs = value;
                this.RaisePropertyChanged(nameof(HasHarvestJobs));
            }
        }
        #endregion Properties

        public override Type WPFViewType()
        {
            return typeof(CreateHarvestJobs_Field_View);
        }

        public CreateHarvestJobs_Field_ViewModel()
        {
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, CropPlanting cropPlanting)
        {
            App = app;
            this.farm = farm;
            this.clientDeviceUser = clientDeviceUser;
            this.cropPlanting = cropPlanting;
            this.FieldName = cropPlanting.Field.FieldName;
            this.CropName = cropPlanting.CropsAndVarietiesPlantedString();

            // Only an exact 100 counts, so a planting that is 99.5 percent seeded is still treated
            // as unseeded.
            this.Seeded = cropPlanting.SeedingPercentComplete == 100;
            this.Harvested = cropPlanting.HarvestPercentComplete == 100;

            List<FieldWorkOrder> workOrders = CropPlantingManager.HarvestWorkOrders(cropPlanting);

            // A planting has live harvest jobs if at least one work order has neither cancellation
            // flag set. The loop stops at the first such order, and an empty list leaves the flag
            // false.
            bool hasHarvestJobs2 = false;
            foreach (FieldWorkOrder workOrder in workOrders)
            {
                if (!workOrder.CancelledByFarmer && !workOrder.CancelledByConsultant)
                {
                    hasHarvestJobs2 = true;
                    break;
                }
            }
            // The checks run in order of precedence: Harvested first, then Unseeded, then whether
            // jobs exist. For example, a harvested planting reads "Harvested" even if active jobs
            // exist, and a seeded, unharvested planting with only cancelled jobs keeps "No Harvest
            // Jobs".
            var fieldStatus = "No Harvest Jobs";
            if (Harvested)
            {
                fieldStatus = "Harvested";
            }
            else if (!Seeded)
            {
                fieldStatus = "Unseeded";
            }
            else
            {
                if (hasHarvestJobs2)
                {
                    fieldStatus = "Harvest Jobs Exist";
                }
            }
            this.FieldStatus = fieldStatus;

            // The row starts checked only when the planting is seeded, not yet harvested and has
            // no active harvest job, which are the plantings that still need one.
            bool defaultIsChecked = true;
            if (hasHarvestJobs2) { defaultIsChecked = false; }
            if (!Seeded) { defaultIsChecked = false; }
            if (Harvested) { defaultIsChecked = false; }
            this.IsChecked = defaultIsChecked;

            // This is set last, after the status and checkbox values have been worked out from the
            // same local flag.
            this.HasHarvestJobs = hasHarvestJobs2;
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
