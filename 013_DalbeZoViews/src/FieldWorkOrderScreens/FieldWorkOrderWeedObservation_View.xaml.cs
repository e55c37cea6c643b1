/*
 * Shows one weed observation linked to a field work order, as its local date, its type and its
 * creator, and offers view and remove commands. SetWeedObservation stores the farm, field and
 * observation, and both the editor command and Refresh reuse those stored values. The view command
 * asks the injected WeedObservationEditor2_View_Tab_Navigator to open the observation editor in
 * this row's TabbedView. The remove command clears the observation's FieldOperationID and saves
 * it, rather than deleting the observation.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderWeedObservation_View.xaml
    /// </summary>
    public partial class FieldWorkOrderWeedObservation_View : UserControl
    {
        public FieldWorkOrderWeedObservation_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FieldWorkOrderWeedObservation_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplied by the constructor and used only by ViewWeedObservationCommand.
        /// </summary>
        private readonly WeedObservationEditor2_View_Tab_Navigator _weedObservationEditor2ViewTabNavigator;

        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// Kept only so they can be passed to the editor and handed back to SetWeedObservation by
        /// Refresh. Either one may be null.
        /// </summary>
        private Farm_Desktop farm;
        private Field field;

        public WeedObservation weedObservation { get; set; }

        /// <summary>
        /// Private, so it changes only through SetWeedObservation. ID returns it.
        /// </summary>
        private Guid weedObservationID = Guid.Empty;
        public override Guid ID
        {
            get { return this.weedObservationID; }
        }

        private string observationDate = "";
        public string ObservationDate
        {
            get { return observationDate; }
            set
            {
                this.observationDate = value;
                RaisePropertyChanged("ObservationDate");
            }
        }

        private string observationType = "";
        public string ObservationType
        {
            get { return observationType; }
            set
            {
                this.observationType = value;
                RaisePropertyChanged("ObservationType");
            }
        }

        private string createdBy = "";
        public string CreatedBy
        {
            get { return createdBy; }
            set
            {
                this.createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }

        public FieldWorkOrderWeedObservation_View_ViewModel(WeedObservationEditor2_View_Tab_Navigator weedObservationEditor2ViewTabNavigator)
        {
            _weedObservationEditor2ViewTabNavigator = weedObservationEditor2ViewTabNavigator;
            SourceScreen = Guid.NewGuid();
        }

        public void SetWeedObservation(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop? farm, Field? field, WeedObservation weedObservation)
        {
            this.App = app;
            // The observation must be non-null, because DBInfo and WeedObservationID are read from
            // it directly.
            this.dbinfo = weedObservation.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            this.farm = farm;
            this.field = field;
            this.weedObservation = weedObservation;
            this.weedObservationID = weedObservation.WeedObservationID;
            // The date is converted to local time and shown in the current culture's short date
            // pattern.
            this.ObservationDate = (weedObservation?.ObservationDate.ToLocalTime().ToShortDateString() ?? "");
            this.ObservationType = weedObservation?.ObservationType ?? "";
            // A missing FarmContact or Contact anywhere in the chain gives "".
            this.CreatedBy = weedObservation?.FarmContact?.Contact?.FullName ?? "";
        }

        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        public ICommand ViewWeedObservationCommand
        {
            get
            {
                // A new command is built on each read. It hands the editor the farm and field
                // stored by SetWeedObservation.
                return new DelegateCommand(() => {
                    this._weedObservationEditor2ViewTabNavigator.ShowWeedObservationEditor_Screen(this.TabbedView, this.farm, this.field, this.weedObservation);
                });
            }
        }

        public ICommand DeleteWeedObservationCommand
        {
            get
            {
                return new DelegateCommand(() => {
                    if (MessageBox.Show("Are you sure you want to remove this Weed Observation?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Setting FieldOperationID to Guid.Empty and saving keeps the observation
                        // record stored rather than calling Delete. This runs only after the user
                        // clicks Yes.
                        weedObservation.FieldOperationID = Guid.Empty;
                        weedObservation.Save();
                    }
                });
            }
        }

        public override void Refresh()
        {
            // Reloads the observation and passes the stored farm and field back into
            // SetWeedObservation.
            this.weedObservation.Reload();
            SetWeedObservation(this.App, this.clientDeviceUser, this.farm, this.field, this.weedObservation);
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
