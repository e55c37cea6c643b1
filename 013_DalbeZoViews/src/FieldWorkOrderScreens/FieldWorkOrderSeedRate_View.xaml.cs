/*
 * Shows one seed rate of a field work order as read-only text and offers edit and delete.
 * SetFieldWorkOrderSeedRate copies the crop and variety, the rate and the total required into
 * notifying string properties, each number joined to its unit. The edit command reloads the record
 * and opens FieldWorkOrderSeedRate_Editor_View in a window, loaded with a new editor view model.
 * Refresh reloads the record and re-runs SetFieldWorkOrderSeedRate, which needs the App, user and
 * record stored by an earlier call.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsWPF;
using DalbeZo;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderSeedRate_View.xaml
    /// </summary>
    public partial class FieldWorkOrderSeedRate_View : UserControl
    {
        public FieldWorkOrderSeedRate_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Until SetFieldWorkOrderSeedRate runs, the record is null and ID is Guid.Empty.
    /// </summary>
    public class FieldWorkOrderSeedRate_View_ViewModel : ViewModelBase
    {
        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;

        public FieldWorkOrderSeedRate FieldWorkOrderSeedRate { get; set; }
        public Guid FieldWorkOrderSeedRateID = Guid.Empty;
        public override Guid ID
        {
            get { return this.FieldWorkOrderSeedRateID; }
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                this.isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private string cropVariety = "";
        public string CropVariety
        {
            get { return cropVariety; }
            set
            {
                this.cropVariety = value;
                RaisePropertyChanged("CropVariety");
            }
        }

        private string rate = "";
        public string Rate
        {
            get { return rate; }
            set
            {
                this.rate = value;
                RaisePropertyChanged("Rate");
            }
        }

        private string totalRequired = "";
        public string TotalRequired
        {
            get { return totalRequired; }
            set
            {
                this.totalRequired = value;
                RaisePropertyChanged("TotalRequired");
            }
        }

        public FieldWorkOrderSeedRate_View_ViewModel()
        {
            SourceScreen = Guid.NewGuid();
        }

        public void SetFieldWorkOrderSeedRate(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderSeedRate fieldWorkOrderSeedRate)
        {
            this.App = app;
            // dbinfo comes from the record. The other arguments are kept so that Refresh and the
            // editor can reuse them.
            this.dbinfo = fieldWorkOrderSeedRate.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            this.FieldWorkOrderSeedRate = fieldWorkOrderSeedRate;
            this.FieldWorkOrderSeedRateID = fieldWorkOrderSeedRate.FieldWorkOrderSeedRateID;
            this.CropVariety = fieldWorkOrderSeedRate.CropAndVarietyString;
            // For example, a rate of 80 with the unit "lb/ac" shows as "80 lb/ac". The number uses
            // current-culture formatting.
            this.Rate = fieldWorkOrderSeedRate.Rate.ToString() + " " + fieldWorkOrderSeedRate.RateUnit;
            this.TotalRequired = fieldWorkOrderSeedRate.TotalRequired.ToString() + " " + fieldWorkOrderSeedRate.TotalRequiredUnit;
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// A new command is built each time this property is read.
        /// </summary>
        public ICommand EditSeedRateCommand
        {
            get
            {
                return new DelegateCommand(
                    async () => {
                        // Reloading first means the editor starts from the stored values, not from
                        // what this row last copied.
                        this.FieldWorkOrderSeedRate.Reload();

                        FieldWorkOrderSeedRate_Editor_ViewModel viewModel = new FieldWorkOrderSeedRate_Editor_ViewModel();
                        viewModel.SetFieldWorkOrderSeedRate(this.App, this.clientDeviceUser, this.FieldWorkOrderSeedRate);
                        // Opens a resizable 600 by 200 window titled "Edit Seed Rate", attached to
                        // this row's TabbedView. The editor saves its own changes as they are
                        // made.
                        this.App.DisplayWPFWindow(this.TabbedView, true, "Edit Seed Rate", ResizeMode.CanResizeWithGrip, new FieldWorkOrderSeedRate_Editor_View(), viewModel, 600, 200);
                    });
            }
        }

        public ICommand DeleteSeedRateCommand
        {
            get
            {
                return new DelegateCommand(
                    async () => {
                        // The record is deleted only when the user clicks Yes.
                        if (MessageBox.Show("Are you sure you want to delete this blend?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            this.FieldWorkOrderSeedRate.Delete();
                        }
                    });
            }
        }

        public override void Refresh()
        {
            // Rebuilds every display string from the freshly reloaded record.
            this.FieldWorkOrderSeedRate.Reload();
            SetFieldWorkOrderSeedRate(this.App, this.clientDeviceUser, this.FieldWorkOrderSeedRate);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {

        }
    }
}
