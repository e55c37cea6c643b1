/*
 * Lists a farm's storage locations as rows for the inventory tab and keeps that list in step with
 * change notifications. SetFarm must be called first. It records the farm and the user's contact,
 * loads the farm name and builds one row view model per storage location from the service
 * provider. Each row shares this screen's SourceScreen id and TabbedView. SubscribeEvents
 * registers weak handlers on the app's notification source, so farm updates reload the name and
 * storage location creates, updates and deletes add, refresh or remove rows. The add command
 * creates a new bin and opens it in its own tab.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.FarmView.FarmInventory;

[SRDITransient]
public class FarmInventory_View_ViewModel : ViewModelBase
{
    readonly FarmInventoryStorageLocationView_TabNavigator _farmInventoryStorageLocationViewTabNavigator;
    Contact contact;
    ClientDeviceUser clientDeviceUser;
    IFarmRepository _farmRepository;
    Farm_Desktop farm;
    private readonly IServiceProvider _serviceProvider;
    
    public override Type WPFViewType()
    {
        return typeof(FarmInventory_View);
    }

    #region Public Properties
    public string FarmName
    {
        get => farmName;
        set
        {
            farmName = value;
            RaisePropertyChanged(nameof(FarmName));
            // The farm is reloaded before the comparison, so the check is against the stored name.
            // Typing "North" while the stored name is "Home" saves "North", and retyping "Home"
            // saves nothing.
            farm.Reload();
            if (farm.FarmName != farmName)
            {
                farm.FarmName = farmName;
                // Saved through the injected repository rather than a Save on the farm object.
                _farmRepository.Save(farm);
            }
        }
    }
    string farmName = "";

    /// <summary>
    /// The rows shown in the view. GetStorageLocations rebuilds the list, and
    /// On_StorageLocation_Event changes it one row at a time.
    /// </summary>
    public BindingList<FarmInventory_Row_View_ViewModel> StorageLocations { get; set; } = new();
    #endregion

    #region Constructors
    public FarmInventory_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, 
        IFarmRepository farmRepository, FarmInventoryStorageLocationView_TabNavigator farmInventoryStorageLocationViewTabNavigator, IServiceProvider serviceProvider )
    {
        _serviceProvider = serviceProvider;
        _farmInventoryStorageLocationViewTabNavigator = farmInventoryStorageLocationViewTabNavigator;
        App = app;
        this.clientDeviceUser = clientDeviceUser;
        this._farmRepository = farmRepository;
        HeaderText = "Inventory";
        // A new id for each instance, handed to every row as its SourceScreen.
        SourceScreen = Guid.NewGuid();
    }
    #endregion


    #region Methods
    /// <summary>
    /// Sets the Farm in which this page refers to 
    /// </summary>
    /// <param name="farm"></param>
    public void SetFarm(Farm_Desktop farm)
    {
        // UpdateFarmInfo and GetStorageLocations both read the farm field, so the farm must be
        // assigned before they run.
        contact = clientDeviceUser.Contact;
        this.farm = farm;
        UpdateFarmInfo();
        GetStorageLocations();
        HeaderText = "Inventory - "+ farm.FarmName;
    }

    void UpdateFarmInfo()
    {
        // Writes the backing field instead of FarmName so that loading neither reloads nor saves
        // the farm.
        farmName = farm.FarmName;
        RaisePropertyChanged(nameof(FarmName));
    }
    void GetStorageLocations()
    {
        // Cleared first, so calling SetFarm again rebuilds the list instead of duplicating rows.
        ViewModelBase_Manager.ClearBindingList(StorageLocations);
        foreach (StorageLocation sl in Farm_Manager.StorageLocations(farm))
        {
            // Each row is resolved from the service provider and then given the app, user, farm
            // and location.
            FarmInventory_Row_View_ViewModel slvm = _serviceProvider.GetRequiredService<FarmInventory_Row_View_ViewModel>();
            slvm.SourceScreen = SourceScreen;
            slvm.SetStorageLocation(App, clientDeviceUser, farm, sl);
            // TabbedView is copied when the row is created. RefreshChildTabbedViews pushes any
            // later change.
            slvm.TabbedView = TabbedView;
            StorageLocations.Add(slvm);
        }
        // Sorted after all rows are added, so the order does not depend on how Farm_Manager
        // returns locations.
        BindingListHelper.Sort(StorageLocations);
    }
    void UpdateHeaderText(string farmName)
    {
        HeaderText = "Location - " + farmName;
    }

    #endregion

    #region Command - AddStorageLocationCommand
    ICommand addStorageLocationCommand;
    /// <summary>
    /// Adds a new storage storage.
    /// </summary>
    /// <value>The add storage location command.</value>
    public ICommand AddStorageLocationCommand
    {
        get
        {
            // Created on first access and reused afterwards.
            return addStorageLocationCommand ??= new DelegateCommand(AddStorageLocationAction);
        }
    }
    void AddStorageLocationAction()
    {
        // The farm link is saved first under a new id, and the StorageLocation is then saved under
        // the same id, so the two records share StorageLocationID.
        FarmStorageLocation farmStorageLocation = new FarmStorageLocation(farm.DBInfo);
        farmStorageLocation.FarmID = farm.FarmID;
        farmStorageLocation.Active = true;
        farmStorageLocation.StorageLocationID = Guid.NewGuid();
        farmStorageLocation.Save();

        // New locations start as a bin named "New Bin" and are owned by the farm's owning company.
        StorageLocation storageLocation = new StorageLocation(farm.DBInfo) { StorageLocationID = farmStorageLocation.StorageLocationID, StorageLocationName = "New Bin", StorageLocationType = "Bin", OwnedByCompanyID = farm.OwnedByCompanyID };
        storageLocation.Save();
        // Opens the new location in its own tab. Rows are added to StorageLocations only by
        // GetStorageLocations and On_StorageLocation_Event, not here.
        _farmInventoryStorageLocationViewTabNavigator.DisplayFarmInventoryStorageLocationView(TabbedView, farm, storageLocation);
    }
    #endregion

    #region Events

    /// <summary>
    /// Subscribes to events.
    /// </summary>
    public override void SubscribeEvents()
    {
        //Makes sure that the events are only subscribed to once.
        if (!SubscribedToEvents)
        {                       
            // WeakEventManager holds the handlers weakly, so the notification source does not keep
            // this view model alive.
            WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            WeakEventManager<CREventSource, FarmStorageLocation_EventArgs>.AddHandler(App.crNotificationSource, "FarmStorageLocation_Event", On_FarmStorageLocation_Event);
            WeakEventManager<CREventSource, StorageLocation_EventArgs>.AddHandler(App.crNotificationSource, "StorageLocation_Event", On_StorageLocation_Event);
        }
        base.SubscribeEvents();
    }
    /// <summary>
    /// Unsubscribes to events.
    /// </summary>
    public override void UnsubscribeEvents()
    {
        //Makes sure that the events are only unsubscribed to once.
        if (SubscribedToEvents)
        {
            // Each handler is removed with the same source, event name and method it was added
            // with.
            WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            WeakEventManager<CREventSource, FarmStorageLocation_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmStorageLocation_Event", On_FarmStorageLocation_Event);
            WeakEventManager<CREventSource, StorageLocation_EventArgs>.RemoveHandler(App.crNotificationSource, "StorageLocation_Event", On_StorageLocation_Event);
        }
        base.UnsubscribeEvents();
    }
    /// <summary>
    /// Called when a Farm event is triggered.
    /// </summary>
    /// <param name="Source">Source.</param>
    /// <param name="args">arguments.</param>
    public void On_Farm_Event(object Source, Farm_EventArgs args)
    {
        // Notifications are ignored until SetFarm has run. After that, only update events for this
        // farm's id are handled.
        if (farm != null)
        {
            if (farm.FarmID == args.FarmID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Reloads from storage, then refreshes the name through UpdateFarmInfo, which
                    // bypasses FarmName's save.
                    farm.Reload();
                    UpdateFarmInfo();
                }
            }
        }

    }

    /// <summary>
    /// Called when a FarmStorageLocation event is triggered.
    /// </summary>
    /// <param name="Source">Source.</param>
    /// <param name="args">arguments.</param>
    public void On_FarmStorageLocation_Event(object Source, FarmStorageLocation_EventArgs args)
    {
    }

    /// <summary>
    /// Called when an StorageLocation event is triggered.
    /// </summary>
    /// <param name="Source">Source.</param>
    /// <param name="args">arguments.</param>
    public void On_StorageLocation_Event(object Source, StorageLocation_EventArgs args)
    {
        if (farm != null)
        {
            // An update refreshes the matching row and re-sorts, since a renamed location can
            // change position.
            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                ViewModelBase_Manager.RefreshMatchingItems(StorageLocations, args.StorageLocationID);
                BindingListHelper.Sort(StorageLocations);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Loads the created location by id. Nothing is added if it is not found in the
                // database.
                StorageLocation newStorageLocation = new StorageLocation(farm.DBInfo, args.StorageLocationID);
                if (newStorageLocation.ExistsInDatabase)
                {
                    // A row is added only when the farm's own storage location list contains the
                    // new id, so locations belonging to other farms are skipped.
                    bool slVMAlreadyAdded = Farm_Manager.StorageLocations(farm).Any(t => t.StorageLocationID == newStorageLocation.StorageLocationID);
                    if (slVMAlreadyAdded)
                    {
                        FarmInventory_Row_View_ViewModel slvm = _serviceProvider.GetRequiredService<FarmInventory_Row_View_ViewModel>();
                        slvm.SourceScreen = SourceScreen;
                        slvm.SetStorageLocation(App, clientDeviceUser, farm, newStorageLocation);
                        slvm.TabbedView = TabbedView;
                        StorageLocations.Add(slvm);
                        BindingListHelper.Sort(StorageLocations);
                    }
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                // A deletion removes any row whose id matches.
                ViewModelBase_Manager.RemoveMatchingItems(StorageLocations, args.StorageLocationID);
            }
        }

    }
    #endregion

    #region Dispose
    /// <summary>
    /// Releases all resources used by this <see cref="T:DalbeZo.Views.FarmView.FarmInventory.FarmInventory_View_ViewModel"/> object.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
    }
    #endregion

    /// <summary>
    /// Refreshes the child tabbed views.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        // Pushes the current TabbedView to every row, since rows copy it only when they are
        // created.
        foreach (FarmInventory_Row_View_ViewModel slvm in StorageLocations)
        {
            slvm.TabbedView = TabbedView;
        }
        base.RefreshChildTabbedViews();
    }
}
