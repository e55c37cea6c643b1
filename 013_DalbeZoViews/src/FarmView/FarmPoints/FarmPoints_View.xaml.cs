/*
 * Lists a farm's tagged points as row view models and keeps the list in step with point events.
 * SetFarm loads the farm name and builds one row per point; each row is resolved from the service
 * provider and shares this screen's SourceScreen and TabbedView. Adding a point only saves a new
 * record, and the row appears when the matching Create event reaches On_TaggedPoint_Event. That
 * handler also refreshes rows on updates from other screens and removes them on deletes.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FarmPoints
{
    /// <summary>
    /// Interaction logic for FarmPoints_View.xaml
    /// </summary>
    public partial class FarmPoints_View : UserControl
    {
        public FarmPoints_View()
        {
            InitializeComponent();
        }
    } // end of class

    [SRDITransient]
    public class FarmPoints_View_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(FarmPoints_View);
        }


        #region PROPERTIES
        private string farmName = "";
        public string FarmName
        {
            get { return farmName; }
            set
            {
                // Editing the name writes through: the farm is reloaded and saved via the
                // repository only if its stored name differs. Needs SetFarm to have supplied farm
                // first.
                farmName = value; RaisePropertyChanged("FarmName");

                farm.Reload();
                if (farm.FarmName != farmName) { farm.FarmName = farmName; _farmRepository.Save(farm); }
            }
        }

        /// <summary>
        /// Rows bound to the view. GetPoints clears and refills the list in place, and Dispose
        /// clears it.
        /// </summary>
        public BindingList<FarmPoints_Row_View_ViewModel> Points { get; set; } = new BindingList<FarmPoints_Row_View_ViewModel>();

        Contact contact;

        ClientDeviceUser _clientDeviceUser;
        IFarmRepository _farmRepository;
        Farm_Desktop farm;
        private readonly IServiceProvider _serviceProvider;


        /// <summary>
        /// App is set here rather than in SetFarm, so events can be subscribed before a farm is
        /// chosen. The handlers return early until farm is set.
        /// </summary>
        public FarmPoints_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFarmRepository farmRepository, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            HeaderText = "Points";
            SourceScreen = Guid.NewGuid();

            App = app;

            _clientDeviceUser = clientDeviceUser;
            _farmRepository = farmRepository;
        }
        #endregion PROPERTIES

        public void SetFarm(Farm_Desktop farm)
        {
            contact = _clientDeviceUser.Contact;

            this.farm = farm;
            UpdateFarmInfo();
            GetPoints();

            HeaderText = "Points - " + farm.FarmName;
        }

        private void UpdateFarmInfo()
        {
            // Sets the backing field and raises the notification directly, because the FarmName
            // setter would reload and save the farm on every refresh.
            farmName = farm.FarmName;

            RaisePropertyChanged("FarmName");
        }
        private void GetPoints()
        {
            // Empties the list first, so calling this again rebuilds the rows instead of
            // duplicating them.
            ViewModelBase_Manager.ClearBindingList<FarmPoints_Row_View_ViewModel>(Points);

            List<TaggedPoint> pts = Farm_Manager.TaggedPoints(farm);
            foreach (TaggedPoint point in pts)
            {
                var row = _serviceProvider.GetRequiredService<FarmPoints_Row_View_ViewModel>();
                // Rows share this screen's SourceScreen, so their saves carry that tag.
                // On_TaggedPoint_Event does not refresh rows for Update events with this tag,
                // because the editing row already shows the new value.
                row.SourceScreen = SourceScreen;
                row.SetTaggedPoint(App, _clientDeviceUser, farm, point);
                row.TabbedView = TabbedView;
                Points.Add(row);
            }
        }

        private void UpdateHeaderText(string farmName)
        {
            HeaderText = "Location - " + farmName;
        }

        #region COMMANDS

        private System.Windows.Input.ICommand addPointCommand;
        public System.Windows.Input.ICommand AddPointCommand
        {
            get
            {
                if (addPointCommand == null)
                    addPointCommand = new DelegateCommand(AddPointAction);

                return addPointCommand;
            }
        }

        private void AddPointAction()
        {
            // The new point is attached to the farm through ParentObjectID and the parent type
            // string farm, which matches the filter in On_TaggedPoint_Event. It is credited to the
            // current user's contact.
            TaggedPoint pt = new TaggedPoint(farm.DBInfo)
            {
                ParentObjectID = farm.FarmID,
                ParentObjectType = "farm",
                Description = "new location"
            };
            Contact contact = _clientDeviceUser.Contact;
            pt.ContactID = contact.ContactID;
            pt.CreatedBy = contact.FullName;
            pt.Save(SourceScreen);

        }
        #endregion COMMANDS



        #region EVENTS
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // Farm and point events are both registered weakly and only once, so the source
                // does not keep this view model alive.
                WeakEventManager<CREventSource, Farm_EventArgs>
                    .AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CREventSource, TaggedPoint_EventArgs>
                    .AddHandler(App.crNotificationSource, "TaggedPoint_Event", On_TaggedPoint_Event);
            }

            base.SubscribeEvents();
        }


        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>
                    .RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
                WeakEventManager<CREventSource, TaggedPoint_EventArgs>
                    .RemoveHandler(App.crNotificationSource, "TaggedPoint_Event", On_TaggedPoint_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_Farm_Event(object? Source, CropRecordsClientDB.Farm_EventArgs args)
        {
            if (farm == null)
                return;

            if (farm.FarmID == args.FarmID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    farm.Reload();
                    UpdateFarmInfo();
                }
            }
        }

        public void On_TaggedPoint_Event(object? Source, TaggedPoint_EventArgs args)
        {
            // Events are ignored until a farm is set, and also unless the point's parent is this
            // farm with the parent type farm.
            if (farm == null)
                return;

            if (farm.FarmID != args.ParentObjectID)
                return;

            if (args.ParentObjectType != "farm")
                return;

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // A Create event loads a fresh TaggedPoint from the farm's database by ID and
                // appends a row set up the same way GetPoints sets up rows.
                TaggedPoint newRow = new TaggedPoint(farm.DBInfo, args.TaggedPointID);
                var row = _serviceProvider.GetRequiredService<FarmPoints_Row_View_ViewModel>();
                row.SourceScreen = SourceScreen;
                row.SetTaggedPoint(App, _clientDeviceUser, farm, newRow);
                row.TabbedView = TabbedView;
                Points.Add(row);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                if (args.SourceScreen != SourceScreen)
                {
                    ViewModelBase_Manager.RefreshMatchingItems<FarmPoints_Row_View_ViewModel>(Points, args.TaggedPointID);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // A Destroy event removes the rows matching the event's TaggedPointID.
                ViewModelBase_Manager.RemoveMatchingItems<FarmPoints_Row_View_ViewModel>(Points, args.TaggedPointID);
            }
        }

        #endregion EVENTS

        #region IDisposable
        public override void Dispose()
        {
            // Rows are cleared before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList<FarmPoints_Row_View_ViewModel>(Points);

            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {
            // Passes the current TabbedView on to every row, so their map commands open tabs in
            // the current view.
            foreach (ViewModelBase vm in Points)
            {
                vm.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }
        #endregion IDisposable

    } // end of class
}
