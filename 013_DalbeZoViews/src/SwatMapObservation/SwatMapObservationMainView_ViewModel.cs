/*
 * Lists the swat map records of one planting's field by creation date, keeps one of them selected,
 * and creates, edits or deletes them. SetApp has to run first, because it stores the planting and
 * farm contact that every later action reads, then fills the date list and selects its first
 * entry. Picking a date loads that record into a SwatMap_ViewModel and assigns
 * SelectedSwatMapListViewModel, whose setter keeps the buttons and the base selection in step.
 * Swat map notifications from the app's event source keep the list current when maps of the same
 * field are created, updated or destroyed.
 */
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.Observations.ObservationPickerWPF;
using DalbeZo.Views.SwatMapObservation.SwatMapObservationAddEditView;
using CropRecordsClientDB;
using CropRecordsPCL;
using static DalbeZo.Views.SwatMapObservation.SwatMapObservationMainView_ViewModel;
using MessageBox = System.Windows.MessageBox;

namespace DalbeZo.Views.SwatMapObservation;
[SRDITransient]
public class SwatMapObservationMainView_ViewModel : ObservationPickerWPFView_ViewModel {
    /// <summary>
    /// Used only by EditAction, which resolves a new editor view model from it on each call.
    /// </summary>
    IServiceProvider _serviceProvider;
    
    // Context data
    CropPlanting _CropPlanting;
    /// <summary>
    /// Guid.Empty until SetApp runs; AddAction copies it onto each new swat map.
    /// </summary>
    Guid _farmContactID;
    /// <summary>
    /// Written through SelectedSwatMapListViewModel so the buttons stay in step; EditAction and
    /// DeleteAction read it directly.
    /// </summary>
    SwatMap_ViewModel _selectedswatMapListViewModel;

    public SwatMapObservationMainView_ViewModel(IServiceProvider serviceProvider) {
        _serviceProvider = serviceProvider;
        _farmContactID = Guid.Empty;
    }

    public SwatMap_ViewModel SelectedSwatMapListViewModel {
        get => _selectedswatMapListViewModel;

        // Null disables Edit and Delete, clears ObservationIsSelected and passes Guid.Empty to
        // SelectObservation; any other value enables both buttons and passes that map's ID.
        set {
            _selectedswatMapListViewModel = value;
            RaisePropertyChanged(nameof(SelectedSwatMapListViewModel));
            IsEditButtonEnabled = _selectedswatMapListViewModel != null;
            IsDeleteButtonEnabled = _selectedswatMapListViewModel != null;
            Guid swatMapID = Guid.Empty;
            if (_selectedswatMapListViewModel != null) {
                swatMapID = _selectedswatMapListViewModel.swatMap.SwatMapID;
            }
            SelectObservation(swatMapID);
            ObservationIsSelected = _selectedswatMapListViewModel != null;
        }
    }

    public override Type WPFViewType() => typeof(SwatMapObservationMainView_View);

    /// <summary>
    /// The planting and contact are stored before the list loads, because LoadSwatMapList and all
    /// the actions read them.
    /// </summary>
    public void SetApp(CropRecordsApp _App, CropPlanting cropPlanting, Guid farmContactID) {
        _CropPlanting = cropPlanting;
        _farmContactID = farmContactID;
        SetApp(_App);

        Field field = cropPlanting.Field;

        LoadSwatMapList(field);

        HeaderText = $"SWAT MAPS - {field.FieldName}";
    }

    /// <summary>
    /// Clears the list first, so calling this again rebuilds the list instead of adding duplicate
    /// rows. DateCreatedTicks is read as ticks, and ToLocalTime treats a value with unspecified
    /// kind as UTC. The label comes from the "MMM dd yyyy" format, for example "Mar 05 2024".
    /// </summary>
    void LoadSwatMapList(Field field) {
        ObservationDateList.Clear();
        foreach (SwatMap item in FieldManager.SwatMapObservationLists(field, false)) {
            Guid rowID = item.SwatMapID;
            DateTime date = new DateTime(item.DateCreatedTicks);
            date = date.ToLocalTime();
            AddToHistoryList(rowID, date.ToString("MMM dd yyyy"), false);
        }
        SelectFirstHistoryInList();
    }

    /// <summary>
    /// A null observation clears the selection; otherwise the record is read again by its row ID.
    /// </summary>
    protected override async Task ItemSelectedAction(ObservationDateList_ViewModel observationVM) {
        SwatMap_ViewModel swatMapListViewModel = null;
        if (observationVM != null) {
            swatMapListViewModel = new SwatMap_ViewModel();
            SwatMap swatMap = new SwatMap(_CropPlanting.DBInfo, observationVM.RowID);
            swatMapListViewModel.SetSwatMap(App, swatMap);
        }
        SelectedSwatMapListViewModel = swatMapListViewModel;
    }

    /// <summary>
    /// The new map is saved with its three default captions before it is wrapped and selected, so
    /// the selection refers to a stored record.
    /// </summary>
    protected override void AddAction() {
        SwatMap swatMap = new SwatMap(_CropPlanting.DBInfo);
        swatMap.FarmContactID = _farmContactID;
        swatMap.CropPlantingID = _CropPlanting.CropPlantingID;
        swatMap.FieldID = _CropPlanting.FieldID;
        swatMap.MapCaption1 = "Swat";
        swatMap.MapCaption2 = "Elevation";
        swatMap.MapCaption3 = "EC";
        swatMap.Save();
        SwatMap_ViewModel swatMap_ViewModel = new SwatMap_ViewModel();
        swatMap_ViewModel.SetSwatMap(App, swatMap);
        SelectedSwatMapListViewModel = swatMap_ViewModel;
        base.AddAction();
    }

    /// <summary>
    /// The editor window is 75% of the main form, rounded down. For example, a 1366 x 768 form
    /// gives 1024 x 576.
    /// </summary>
    protected override void EditAction() {
        try {
            if (_selectedswatMapListViewModel == null) {
                MessageBox.Show("No Swat Map selected.", "Edit Swat Map", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // GetRequiredService throws if the editor view model is not registered; the catch
            // below shows that error.
            SwatMapObservationViewModel swatMapObservationViewModel = _serviceProvider.GetRequiredService<SwatMapObservationViewModel>();
            swatMapObservationViewModel.SetSwatMap(App, _CropPlanting, _selectedswatMapListViewModel.swatMap);
            swatMapObservationViewModel.ShowTabCloseButton = false;

            int windowWidth = (int)Math.Floor(App.MainForm.Width * 0.75);
            int windowHeight = (int)Math.Floor(App.MainForm.Height * 0.75);
            App.DisplayWPFTabbedWindow(true, title: "Swat Map", resizeMode: System.Windows.ResizeMode.CanResizeWithGrip, viewModel: swatMapObservationViewModel, width: windowWidth, height: windowHeight);
            
            base.EditAction();
        }
        catch (Exception ex) {
            MessageBox.Show($"Error opening Swat Map editor:\n\n{ex.Message}\n\nStack trace:\n{ex.StackTrace}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Clears the selection only when Delete reports success. The list row itself is removed when a
    /// Destroy event reaches On_SwatMap_Event.
    /// </summary>
    protected override void DeleteAction() {
        if (_selectedswatMapListViewModel == null) {
            return;
        }
        bool deleted = _selectedswatMapListViewModel.Delete();
        if (deleted) {
            SelectedSwatMapListViewModel = null;
        }
    }

    /// <summary>
    /// The handler is added only while SubscribedToEvents is false, so repeated calls do not
    /// register it twice. Through WeakEventManager the event source does not keep this view model
    /// alive.
    /// </summary>
    public override void SubscribeEvents() {
        if(!SubscribedToEvents) {
            WeakEventManager<CREventSource, SwatMap_EventArgs>.AddHandler(App.crNotificationSource, "SwatMap_Event", On_SwatMap_Event);
        }
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents() {
        if(SubscribedToEvents) {
            WeakEventManager<CREventSource, SwatMap_EventArgs>.RemoveHandler(App.crNotificationSource, "SwatMap_Event", On_SwatMap_Event);
        }
        base.UnsubscribeEvents();
    }

    /// <summary>
    /// Events for other fields are ignored. Destroy removes the row and clears the selection if it
    /// pointed at that map. Create and Update read the record again to get its creation date for
    /// the label, and Update also reloads the selected map when it is the one that changed.
    /// </summary>
    public void On_SwatMap_Event(object? Source, SwatMap_EventArgs args) {
        if (args.FieldID != _CropPlanting.FieldID) {
            return;
        }

        if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
            RemoveFromHistoryList(args.SwatMapID);
            if (_selectedswatMapListViewModel != null && _selectedswatMapListViewModel.swatMap.SwatMapID == args.SwatMapID) {
                SelectedSwatMapListViewModel = null;
            }
        }
        else if (args.EventTypeVerb == CREventTypeVerb.Create) {
            SwatMap swatMap = new SwatMap(_CropPlanting.DBInfo, args.SwatMapID);
            Guid rowId = args.SwatMapID;
            DateTime date = new DateTime(swatMap.DateCreatedTicks);
            date = date.ToLocalTime();
            AddToHistoryList(rowId, date.ToString("MMM dd yyyy"), true);
        }
        else if (args.EventTypeVerb == CREventTypeVerb.Update) {
            SwatMap swatMap = new SwatMap(_CropPlanting.DBInfo, args.SwatMapID);
            Guid rowId = args.SwatMapID;
            DateTime date = new DateTime(swatMap.DateCreatedTicks);
            date = date.ToLocalTime();
            UpdateHistoryList(rowId, date.ToString("MMM dd yyyy"));
            if (_selectedswatMapListViewModel != null && _selectedswatMapListViewModel.swatMap.SwatMapID == args.SwatMapID) {
                _selectedswatMapListViewModel.Reload();
            }
        }
    }
}
