/*
 * Lets the user pick a grower, farm, field and crop planting, and shows the files under the chosen
 * field's folder as a checkable tree. On that tree the user can delete, rename, move by drag and
 * drop, and select layers. Selection cascades downward: setting SelectedGrower rebuilds Farms and
 * sets SelectedFarm, which rebuilds Fields and sets SelectedField, which resolves
 * GKFieldFolderPath, replaces the FileSystemWatchers and loads crop plantings. The selected*ID
 * fields hold the wanted IDs across Refresh, so each list re-selects the matching item or falls
 * back to its first entry. Tree rebuilds and the SelectedFieldChanged and
 * SelectedCropPlantingChanged events are only marked pending through Interlocked flags, and a 500
 * ms DispatcherTimer applies them once requests have stopped, so bursts collapse into one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using CropRecordsPCL.Helper;
using System.Diagnostics;
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL.TD;
using CropRecordsPCL.Models.FileSync;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsPCL.Models;
using CropRecordsCore.FieldWorkOrder.Adapter;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Threading;

namespace DalbeZo.Views.FieldFileSelector
{
    /// <summary>
    /// View model for selecting a field and browsing its files.
    /// </summary>
    public class FieldFileSelector_ViewModel : ViewModelBase, IDropTarget
    {
        /// <summary>
        /// Set by Dispose after its cleanup has run, so a later Dispose call skips the cleanup and
        /// goes straight to base.Dispose.
        /// </summary>
        bool isDisposed = false;

        /// <summary>
        /// Shared by every instance of the view model. CreateFileSystemWatcher adds one for each
        /// watcher it actually creates, and DisableFileSystemWatcher subtracts one for each
        /// non-null watcher it unhooks.
        /// </summary>
        private static int activeFileSystemWatchers = 0;

        /// <summary>
        /// The synchronization context.
        /// </summary>
        SynchronizationContext syncContext;

        /// <summary>
        /// The client device user.
        /// </summary>
        private ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// The current device user. This will include the contact, first name, and company.
        /// </summary>
        private string currentUser;

        /// <summary>
        /// The file system watcher.
        /// </summary>
        private FileSystemWatcher fileSystemWatcher;

        /// <summary>
        /// The file system watcher subdirections.
        /// </summary>
        private FileSystemWatcher fileSystemWatcherSubDirectories;

        /// <summary>
        /// Selected grower's ID.
        /// </summary>
        private Guid selectedGrowerID = Guid.Empty;

        /// <summary>
        /// Selected farm's ID.
        /// </summary>
        private Guid selectedFarmID = Guid.Empty;

        /// <summary>
        /// Selected field's ID.
        /// </summary>
        private Guid selectedFieldID = Guid.Empty;

        /// <summary>
        /// File extensions shown in the tree.
        /// </summary>
        private List<string> permittedFileTypes;

        /// <summary>
        /// False until Initialize or Initialize2 finishes, and false again while SetFarmFieldIDs
        /// runs Refresh. While it is false, RaiseFileStructureChanged raises nothing and
        /// ApplyPending holds back both selection events, which stay pending.
        /// </summary>
        private bool isInitialized;
        private bool _filesAreCheckable;
        private bool _directoriesAreCheckable;
        private bool _deleteAndRenamePixelizeVisible;
        private string _selectedSwatMapFileName;
        /// <summary>
        /// While true, the IsSelectedChanged handlers of tree nodes do nothing.
        /// SetLayerFilesSelection sets it so that its own IsSelected writes are not handled like
        /// user clicks.
        /// </summary>
        private bool ignoreSelectionChanges;
        private bool _showCropPlantings;

        /// <summary>
        /// GetTree reads this flag as it creates each file node, so nodes that are already built
        /// keep the old setting. For that reason the setter rebuilds the tree right away through
        /// ApplyPendingHierarchyRefresh instead of waiting for the timer.
        /// </summary>
        public bool FilesAreCheckable
        {
            set
            {
                _filesAreCheckable = value;
                ApplyPendingHierarchyRefresh();
                this.RaisePropertyChanged("FilesAreCheckable");
            }

            get
            {
                return _filesAreCheckable;
            }
        }

        /// <summary>
        /// Rebuilds the tree right away, as FilesAreCheckable does. The flag also decides whether
        /// directory nodes get UserDirectory_IsSelectedChanged, which pushes a folder's check state
        /// down to its children.
        /// </summary>
        public bool DirectoriesAreCheckable
        {
            set
            {
                _directoriesAreCheckable = value;
                ApplyPendingHierarchyRefresh();
                this.RaisePropertyChanged("DirectoriesAreCheckable");
            }

            get
            {
                return _directoriesAreCheckable;
            }
        }

        /// <summary>
        /// Also read by UserDirectory_IsSelectedChanged: when it is false, checking a folder checks
        /// only its .grd children. Like the other flags, the setter rebuilds the tree right away.
        /// </summary>
        public bool DeleteAndRenamePixelizeVisible
        {
            set
            {
                _deleteAndRenamePixelizeVisible = value;
                ApplyPendingHierarchyRefresh();
                this.RaisePropertyChanged("DeleteAndRenamePixelizeVisible");
            }

            get
            {
               return _deleteAndRenamePixelizeVisible;
            }
        }

        /// <summary>
        /// Fixed at construction. When true, selecting a field looks up the name of the selected
        /// map, and GetTree marks the matching file inside a MobileApp folder.
        /// </summary>
        public bool ShowSelectedSwatMap { get; }

        /// <summary>
        /// GetTree compares this with each file node's Name, so a change rebuilds the tree at once
        /// to move the marker. Refresh sets it to an empty string, and RefreshSelectedSwatMap sets
        /// it to null when no field is selected.
        /// </summary>
        public string SelectedSwatMapFileName
        {
            get => _selectedSwatMapFileName;
            set
            {
                _selectedSwatMapFileName = value;
                ApplyPendingHierarchyRefresh();
                this.RaisePropertyChanged("SelectedSwatMapFileName");
            }
        }

        private Guid instanceID = Guid.NewGuid();

        #region Events
        /// <summary>
        /// Raised at once, not through the pending timer, whenever a checkable file node's check
        /// state changes. The arguments carry every file currently checked, with its opacity, not
        /// just the file that changed.
        /// </summary>
        public event EventHandler SelectionChanged;
        protected virtual void RaiseSelectionChanged(FileSelectionEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised at the end of every ApplyPendingHierarchyRefresh, after SelectionTreeItems
        /// already holds the new tree.
        /// </summary>
        public event EventHandler HierarchyRefreshed;

        /// <summary>
        /// Raised on every IsFocusedChanged of a file node, with the full list of focused files
        /// taken from GetFocusedLayerFiles.
        /// </summary>
        public event EventHandler FocusChanged;
        protected virtual void RaiseFocusChanged(FileSelectionEventArgs e)
        {
            FocusChanged?.Invoke(this, e);
        }
        #endregion

        #region UI Visible/Invisible Options in UI
        /// <summary>
        /// Gets or sets a value indicating whether [watch for directory changes].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [watch for directory changes]; otherwise, <c>false</c>.
        /// </value>
        public bool WatchForDirectoryChanges { get; set; } = true;

        #endregion

        #region Data Prople for UI
        /// <summary>
        /// Backing value of GKFieldFolderPath. DragOver and Drop use it as the root directory when
        /// an item is dropped outside any node.
        /// </summary>
        private string gkFieldFolderPath = "";
        /// <summary>
        /// Root level of the file tree. The layer file helpers wrap it in a nameless FileSystemNode
        /// so their recursion can start from a single node.
        /// </summary>
        private ObservableCollection<FileSystemNode> selectionTreeItems = new ObservableCollection<FileSystemNode>();

        /// <summary>
        /// Whether selection change events are raised.
        /// </summary>
        private bool _raiseSelectedFieldChangedEvents = true;
        /// <summary>
        /// When false, ApplyPending leaves a pending crop planting change waiting instead of
        /// raising it. Switching it back on delivers that change.
        /// </summary>
        private bool _raiseSelectedCropPlantingChangedEvents = true;

        /// <summary>
        /// Ticks every 500 ms on the dispatcher of the thread that built the view model and drives
        /// ApplyPending. Dispose stops it and removes the handler.
        /// </summary>
        private DispatcherTimer applyPendingTimer = new DispatcherTimer();
        private List<string> _foldersWithCheckBoxes = new List<string>();
        /// <summary>
        /// Stores the folder list, then queues a debounced tree rebuild instead of rebuilding at
        /// once.
        /// </summary>
        internal void SetFolderCheckBoxesIsCheckable(List<string> foldersWithCheckBoxes)
        {
            _foldersWithCheckBoxes = foldersWithCheckBoxes;
            RefreshHierarchy();
        }

        /// <summary>
        /// Bound lists for the cascading pickers. Each Refresh* method fills one with
        /// RaiseListChangedEvents off and calls ResetBindings once at the end, so the view sees a
        /// single reset instead of one event per item.
        /// </summary>
        public BindingList<Company> Growers { get; set; } = new BindingList<Company>();
        public BindingList<Farm_Desktop> Farms { get; set; } = new BindingList<Farm_Desktop>();
        public BindingList<Field> Fields { get; set; } = new BindingList<Field>();
        public BindingList<FieldFileSelector_CropPlanting_ViewModel> CropPlantingsViewModels { get; set; } = 
                new BindingList<FieldFileSelector_CropPlanting_ViewModel>();

        /// <summary>
        /// Time of the last request or application of each kind of pending work. Every new request
        /// moves the time forward, so ApplyPending waits until requests stop: a tree rebuild needs
        /// more than 1 s of quiet, and each selection event needs more than 500 ms.
        /// </summary>
        private DateTime lastHierarchyRefresh = DateTime.Now;
        private DateTime lastSelectedFieldChanged = DateTime.Now;
        private DateTime lastSelectedCropPlantingChanged = DateTime.Now;

        /// <summary>
        /// The pending* fields store these states as ints so that Interlocked can change them. A
        /// request only moves None to Pending, so repeated requests before a tick collapse into
        /// one. ApplyPending moves Pending to Applying and then back to None before it runs the
        /// work.
        /// </summary>
        private enum PendingStates { None, Pending, Applying }
        /// <summary>
        ///  Store data so it does not have be pulled from database when the control is refreshed.
        /// </summary>
        private List<VirtualField> _virtualFields;

        #region Constructors
        /// <summary>
        /// Finds the grower that owns the given farm and field before initializing. When either is
        /// missing, has no fields or is not in the database, GetGrowerForFarmField may replace farm
        /// and field through ref with the first farm that has fields. If no grower is found,
        /// Initialize clears all three IDs and Refresh falls back to the first grower, farm and
        /// field.
        /// </summary>
        public FieldFileSelector_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, List<string> permittedFileTypes, bool showFileManagementFunctions, Farm_Desktop farm, Field field, 
                       bool filesAreCheckable, bool directoriesAreCheckable, bool deleteAndRenamePixelizeVisible, List<VirtualField> virtualFields = null, bool showSelectedSwatMap = false)
        {
            //Figure out best Grower user to start with. 
            Company bestGrower = GetGrowerForFarmField(clientDeviceUser, ref farm, ref field);
            ShowSelectedSwatMap = showSelectedSwatMap;
            Initialize(app, clientDeviceUser, permittedFileTypes, bestGrower, farm, field, virtualFields, showFileManagementFunctions, filesAreCheckable, directoriesAreCheckable, deleteAndRenamePixelizeVisible);
        }

        /// <summary>
        /// Takes the grower ID as given and does no ownership check. When companyId is not
        /// Guid.Empty, farm and field are dereferenced for their IDs, so both must be non-null
        /// then. With Guid.Empty, the farm and field arguments are not read.
        /// </summary>
        public FieldFileSelector_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, List<string> permittedFileTypes, bool showFileManagementFunctions, Farm_Desktop farm, Field field,
                                            bool filesAreCheckable, bool directoriesAreCheckable, bool deleteAndRenamePixelizeVisible, Guid companyId, List<VirtualField> virtualFields = null, bool showSelectedSwatMap = false)
        {
            ShowSelectedSwatMap = showSelectedSwatMap;
            Initialize2(app, clientDeviceUser, permittedFileTypes, companyId, farm, field, virtualFields, showFileManagementFunctions, filesAreCheckable, directoriesAreCheckable, deleteAndRenamePixelizeVisible);
        }

        /// <summary>
        /// Builds a Company from the database info of the stored clientDeviceUser and the company
        /// ID of the passed user's contact.
        /// </summary>
        private Company GetBestFarmFieldandGrower(ClientDeviceUser clientDeviceUser)
        {
            return new Company(this.clientDeviceUser.dbinfo, clientDeviceUser.Contact.CompanyID);
        }
       
        /// <summary>
        /// Walks growers, their farms and each farm's fields in natural name order, so "Farm 2"
        /// comes before "Farm 10". If the target farm or field is unusable, it writes the first
        /// farm that has a field, and that farm's first field, back through the ref parameters and
        /// returns their grower. Otherwise it returns the grower owning a farm with the target's
        /// FarmID whose fields include the target's FieldID, and leaves the refs untouched. If
        /// nothing matches, it returns null.
        /// </summary>
        private static Company GetGrowerForFarmField(ClientDeviceUser clientDeviceUser, ref Farm_Desktop targetFarm, ref Field targetField)
        {
            Company soughtGrower = null;

            // A farm that exists but has no fields also counts as empty, so it too leads to the
            // fallback of the first farm that has fields.
            bool isFarmOrFieldEmpty = targetFarm == null || !targetFarm.ExistsInDatabase || targetFarm.Fields().Count == 0 ||
                targetField == null || !targetField.ExistsInDatabase;
            // Sort growers, farms and fields naturally by name
            StringNaturalComparer comparer = new StringNaturalComparer();
            var growers = ClientDeviceUserManager.Growers(clientDeviceUser, false).OrderBy(x => x.CompanyName, comparer).ToList();

            foreach (Company grower in growers)
            {
                var farms = Company_Manager.FarmsOwnedByCompany(grower).OrderBy(x => x.FarmName, comparer).ToList();
                foreach (Farm_Desktop farm in farms)
                {
                    var fields = farm.Fields().OrderBy(x => x.FieldName, comparer).ToList();
                    // If no valid farm or field was given, take the first farm that has fields
                    if (isFarmOrFieldEmpty && fields.Count > 0)
                    {
                        targetFarm = farm;
                        targetField = fields.First();
                        soughtGrower = grower;
                        // This break only leaves the farm loop. The soughtGrower check after that
                        // loop then leaves the grower loop, so the first match in sort order wins.
                        break;
                    }

                    // If the farm we are talking about is the right one do more checking
                    if (!isFarmOrFieldEmpty && farm.FarmID == targetFarm.FarmID)
                    {
                        foreach (var field in fields)
                        {
                            // Return the grower only if the field really is a field that the method was told to find
                            if (field.FieldID == targetField.FieldID)
                            {
                                // This break leaves only the field loop. The grower loop stops
                                // after this grower because soughtGrower is now set.
                                soughtGrower = grower;
                                break;
                            }
                        }
                    } // Else wrong farm
                } // For each farm for the grower
                if (soughtGrower != null)
                {
                    break;
                }
            } // For each grower
            return soughtGrower;
        }

        /// <summary>
        /// Does nothing when both IDs already equal the stored ones. Otherwise it loads the farm
        /// and field by ID, lets GetGrowerForFarmField check them or swap in a fallback, and
        /// rebuilds every list so each re-selects the stored IDs.
        /// </summary>
        public void SetFarmFieldIDs(Guid farmID, Guid fieldID)
        {

            if (farmID != selectedFarmID || fieldID != selectedFieldID)
            {
                // Prepare for changes that will need to be done.
                selectedFarmID = farmID;
                selectedFieldID = fieldID;
                // Instantiate the stated object
                var frmTargetedField = new Field(App.NavigationState.dbinfo, selectedFieldID);
                var frmTargetedFarm = new Farm_Desktop(App.NavigationState.dbinfo, selectedFarmID);
                Company frmSoughtGrower = GetGrowerForFarmField(this.clientDeviceUser, ref frmTargetedFarm, ref frmTargetedField);
                // The IDs are read back because the ref arguments may now point at the fallback
                // farm and field rather than the requested ones.
                selectedFieldID = frmTargetedField.FieldID;
                selectedFarmID = frmTargetedFarm.FarmID;
                if (frmSoughtGrower != null)
                {
                    selectedGrowerID = frmSoughtGrower.CompanyID;
                }
                else
                {
                    // With no owning grower, RefreshGrowers cannot match this ID, so it selects
                    // the first grower in the list and stores that grower's ID.
                    selectedGrowerID = Guid.Empty;
                }
                // isInitialized is off during Refresh so that RaiseFileStructureChanged stays
                // silent. The selection event queued on the next lines and any queued inside
                // Refresh collapse into one pending SelectedFieldChanged.
                isInitialized = false;
                Refresh();
                isInitialized = true;
                RaiseSelectedFieldChanged();
            }
        }

        /// <summary>
        /// Shared set-up for the first constructor. The flags are written to their backing fields,
        /// not the properties, so no tree rebuild or property change runs before the lists exist.
        /// </summary>
        private void Initialize(CropRecordsApp app, ClientDeviceUser clientDeviceUser, List<string> permittedFileTypes,
                                Company grower, Farm_Desktop farm, Field field, List<VirtualField> virtualFields,
                                bool showFileManagementFunctions, 
                                bool filesAreCheckable, bool directoriesAreCheckable, bool deleteAndRenamePixelizeVisible)
        {
            _virtualFields = virtualFields;
            _filesAreCheckable = filesAreCheckable;
            _directoriesAreCheckable = directoriesAreCheckable;
            _deleteAndRenamePixelizeVisible = deleteAndRenamePixelizeVisible;
            this.permittedFileTypes = permittedFileTypes;
            // A null grower clears all three IDs. Farm and field are only read when a grower was
            // found, so they may be null in that case.
            selectedGrowerID = grower?.CompanyID ?? Guid.Empty;
            selectedFarmID = selectedGrowerID == Guid.Empty ? Guid.Empty : farm.FarmID;
            selectedFieldID = selectedGrowerID == Guid.Empty ? Guid.Empty : field.FieldID;
            this.ShowFileManagementFunctions = showFileManagementFunctions;

            base.TrackForDisposal(Growers);
            base.TrackForDisposal(Farms);
            base.TrackForDisposal(Fields);
            base.TrackForDisposal(SelectionTreeItems);
            base.TrackForDisposal(this.permittedFileTypes);
            base.TrackForDisposal(_virtualFields);

            // Captured before Refresh, because Refresh selects a field, which can create
            // FileSystemWatchers whose events are posted through this context. On a thread without
            // a context it is null, and watcher events are then dropped.
            syncContext = SynchronizationContext.Current;
            App = app;
            this.SetClientDeviceUser(clientDeviceUser);
            // Refresh runs before the timer starts, so anything it queues waits for the first
            // tick. isInitialized is only set after the timer is running.
            Refresh();

            // The tick period sets how finely ApplyPending debounces. With 500 ms ticks, a tree
            // rebuild requested at 0 s runs at the first tick after 1 s, about 1.5 s, provided no
            // new request arrives.
            applyPendingTimer.Interval = TimeSpan.FromMilliseconds(500);
            applyPendingTimer.Tick += ApplyPendingTimer_Tick;
            applyPendingTimer.Start();
            isInitialized = true;
        }

        /// <summary>
        /// Same as Initialize, except that the grower ID is taken as given instead of being looked
        /// up. Changes to either method need the same change in the other.
        /// </summary>
        private void Initialize2(CropRecordsApp app, ClientDeviceUser clientDeviceUser, List<string> permittedFileTypes,
                                Guid companyId, Farm_Desktop farm, Field field, List<VirtualField> virtualFields, 
                                bool showFileManagementFunctions, 
                                bool filesAreCheckable, bool directoriesAreCheckable, bool deleteAndRenamePixelizeVisible)
        {
            _virtualFields = virtualFields;
            _filesAreCheckable = filesAreCheckable;
            _directoriesAreCheckable = directoriesAreCheckable;
            _deleteAndRenamePixelizeVisible = deleteAndRenamePixelizeVisible;
            this.permittedFileTypes = permittedFileTypes;
            selectedGrowerID = companyId;
            selectedFarmID = selectedGrowerID == Guid.Empty ? Guid.Empty : farm.FarmID;
            selectedFieldID = selectedGrowerID == Guid.Empty ? Guid.Empty : field.FieldID;
            this.ShowFileManagementFunctions = showFileManagementFunctions;

            base.TrackForDisposal(Growers);
            base.TrackForDisposal(Farms);
            base.TrackForDisposal(Fields);
            base.TrackForDisposal(SelectionTreeItems);
            base.TrackForDisposal(this.permittedFileTypes);
            base.TrackForDisposal(_virtualFields);

            syncContext = SynchronizationContext.Current;
            App = app;
            SetClientDeviceUser(clientDeviceUser);
            Refresh();

            applyPendingTimer.Interval = TimeSpan.FromMilliseconds(500);
            applyPendingTimer.Tick += ApplyPendingTimer_Tick;
            applyPendingTimer.Start();
            isInitialized = true;
        }
        #endregion

        /// <summary>
        /// Runs on the dispatcher thread, so the events raised by ApplyPending reach subscribers on
        /// that thread.
        /// </summary>
        private void ApplyPendingTimer_Tick(object sender, EventArgs e)
        {
            ApplyPending();
        }

        /// <summary>
        /// Handles the three kinds of queued work independently on each tick. Each runs only when
        /// its last request is old enough and its state can be swapped from Pending to Applying.
        /// The state is reset to None before the work runs, so a request made during the work is
        /// queued for a later tick and not lost.
        /// </summary>
        private void ApplyPending()
        {
            // Example: RefreshHierarchy is called at 10.0 s and again at 10.4 s. The ticks at 10.5
            // s and 11.0 s see 0.1 s and 0.6 s of quiet. The tick at 11.5 s sees 1.1 s and
            // rebuilds once.
            if ((DateTime.Now - lastHierarchyRefresh).TotalSeconds > 1)
            {
                if (Interlocked.CompareExchange(ref pendingHierarchyRefreshState, (int)PendingStates.Applying, (int)PendingStates.Pending) == (int)PendingStates.Pending)
                {
                    Interlocked.Exchange(ref pendingHierarchyRefreshState, (int)PendingStates.None);
                    ApplyPendingHierarchyRefresh();
                    lastHierarchyRefresh = DateTime.Now;
                }
            }

            // While events are switched off, the state stays Pending, so the event fires on a
            // later tick once they are switched back on.
            if (isInitialized && _raiseSelectedFieldChangedEvents)
            {
                if ((DateTime.Now - lastSelectedFieldChanged).TotalMilliseconds > 500)
                {
                    if (Interlocked.CompareExchange(ref pendingSelectedFieldChangedState, (int)PendingStates.Applying, (int)PendingStates.Pending) == (int)PendingStates.Pending)
                    {
                        Interlocked.Exchange(ref pendingSelectedFieldChangedState, (int)PendingStates.None);
                        ApplyPendingSelectedFieldChanged();
                        lastSelectedFieldChanged = DateTime.Now;
                    }
                }
            }

            if (isInitialized && _raiseSelectedCropPlantingChangedEvents)
            {
                if ((DateTime.Now - lastSelectedCropPlantingChanged).TotalMilliseconds > 500)
                {
                    if (Interlocked.CompareExchange(ref pendingSelectedCropPlantingChangedState, (int)PendingStates.Applying, (int)PendingStates.Pending) == (int)PendingStates.Pending)
                    {
                        Interlocked.Exchange(ref pendingSelectedCropPlantingChangedState, (int)PendingStates.None);
                        ApplyPendingSelectedCropPlantingChanged();
                        lastSelectedCropPlantingChanged = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Hold PendingStates values as ints for Interlocked. RefreshHierarchy and the Raise*
        /// methods write them, and ApplyPending consumes them.
        /// </summary>
        private int pendingHierarchyRefreshState = (int)PendingStates.None;
        private int pendingSelectedFieldChangedState = (int)PendingStates.None;
        private int pendingSelectedCropPlantingChangedState = (int)PendingStates.None;

        /// <summary>
        /// Only read by the SelectedField setter, which skips recomputing DisplayPathOwnerError
        /// while this is false.
        /// </summary>
        public bool ShowField
        {
            set
            {
                showField = value;
                this.RaisePropertyChanged("ShowField");
            }

            get
            {
                return showField;
            }
        }

        /// <summary>
        /// Only stored and announced. RefreshCropPlantings loads crop plantings whether or not this
        /// is set.
        /// </summary>
        public bool ShowCropPlantings
        {
            set
            {
                _showCropPlantings = value;
                this.RaisePropertyChanged("ShowCropPlantings");
            }

            get
            {
                return _showCropPlantings;
            }
        }
        private bool showField = true;

        public string ControlHeader
        {
            get
            {
                return controlHeader;
            }
            set
            {
                controlHeader = value;
                this.RaisePropertyChanged("ControlHeader");
            }
        }
        private string controlHeader = "Select Field";

        /// <summary>
        /// Gets or sets a value indicating whether selected field changes are raised.
        /// </summary>
        /// <value>
        /// <c>true</c> if selected field changes are raised; otherwise, <c>false</c>.
        /// </value>
        public bool RaiseSelectedFieldChangedEvents
        {
            get
            {
                return _raiseSelectedFieldChangedEvents;
            }

            // Switching events back on queues a SelectedFieldChanged, so subscribers catch up on
            // changes made while events were off. Switching them off does not drop a change that
            // is already pending.
            set
            {
                _raiseSelectedFieldChangedEvents = value;
                if (_raiseSelectedFieldChangedEvents)
                {
                    RaiseSelectedFieldChanged();
                }
            }
        }

        public bool RaiseSelectedCropPlantingChangedEvents
        {
            get
            {
                return _raiseSelectedCropPlantingChangedEvents;
            }

            // Same catch-up behaviour as RaiseSelectedFieldChangedEvents, applied to crop
            // plantings.
            set
            {
                _raiseSelectedCropPlantingChangedEvents = value;
                if (_raiseSelectedCropPlantingChangedEvents)
                {
                    RaiseSelectedCropPlantingChanged();
                }
            }
        }

        public event EventHandler SelectedFieldChanged;
        /// <summary>
        /// Only queues the event: it moves the state from None to Pending and restarts the 500 ms
        /// quiet period. ApplyPendingSelectedFieldChanged raises the event itself later, with empty
        /// EventArgs and no detail about the field.
        /// </summary>
        protected virtual void RaiseSelectedFieldChanged()
        {
            Interlocked.CompareExchange(ref pendingSelectedFieldChangedState, (int)PendingStates.Pending, (int)PendingStates.None);
            lastSelectedFieldChanged = DateTime.Now;
        }

        public event EventHandler SelectedCropPlantingChanged;
        /// <summary>
        /// Queues the crop planting event in the same way; ApplyPendingSelectedCropPlantingChanged
        /// raises it later.
        /// </summary>
        protected virtual void RaiseSelectedCropPlantingChanged()
        {
            Interlocked.CompareExchange(ref pendingSelectedCropPlantingChangedState, (int)PendingStates.Pending, (int)PendingStates.None);
            lastSelectedCropPlantingChanged = DateTime.Now;
        }

        public event EventHandler FileStructureChanged;
        /// <summary>
        /// Unlike the selection events, this is raised at once. It is raised only after
        /// construction and outside the Refresh inside SetFarmFieldIDs.
        /// </summary>
        protected virtual void RaiseFileStructureChanged(EventArgs e)
        {
            if (isInitialized)
            {
                FileStructureChanged?.Invoke(this, e);
            }
        }

        public string CurrentUser
        {
            // Changing the user text also queues a SelectedFieldChanged.
            set
            {
                currentUser = value;
                this.RaisePropertyChanged("CurrentUser");
                this.RaiseSelectedFieldChanged();
            }

            get
            {
                return currentUser;
            }
        }
        /// <summary>
        /// The show file management functions
        /// </summary>
        private bool showFileManagementFunctions;
        /// <summary>
        /// When false, DragOver refuses every drop and GetTree expands folders whose path ends in
        /// mobileapp.
        /// </summary>
        public bool ShowFileManagementFunctions
        {
            set
            {
                showFileManagementFunctions = value;
                this.RaisePropertyChanged("ShowFileManagementFunctions");
            }

            get
            {
                return showFileManagementFunctions;
            }
        }


        /// <summary>
        /// Gets or sets the Automation path for the field.
        /// </summary>
        /// <value>
        /// The crop rec files field folder path.
        /// </value>
        public string GKFieldFolderPath
        {
            get
            {
                return gkFieldFolderPath;
            }

            // Only a real change does anything. A non-blank path with watching switched on
            // replaces both watchers; a blank path, or watching switched off, leaves the watchers
            // as they were. The tree is not rebuilt here; callers queue that separately.
            set
            {
                if (gkFieldFolderPath != value)
                {
                    gkFieldFolderPath = value;
                    if (!String.IsNullOrWhiteSpace(value) && this.WatchForDirectoryChanges)
                    {
                        DisposeFileSystemWatchers();


                        CreateFileSystemWatchers(value);
                    }

                    this.RaisePropertyChanged("GKFieldFolderPath");
                }
            }
        }

        /// <summary>
        /// Example: for C:\Data\North\MobileApp, the first watcher covers C:\Data\North without
        /// subfolders. The second covers MobileApp and everything below it. Each watcher is null if
        /// its directory does not exist.
        /// </summary>
        private void CreateFileSystemWatchers(string value)
        {
            this.fileSystemWatcher = CreateFileSystemWatcher(Directory.GetParent(value).FullName, false);
            this.fileSystemWatcherSubDirectories = CreateFileSystemWatcher(value, true);
        }
        /// <summary>
        /// Unhooks the handlers and turns events off before disposing, so no late event reaches
        /// OnDirectoryChanged for a path that is being replaced. Either watcher may be null; both
        /// the calls and the disposal allow that.
        /// </summary>
        private void DisposeFileSystemWatchers()
        {
            DisableFileSystemWatcher(fileSystemWatcher);
            DisableFileSystemWatcher(fileSystemWatcherSubDirectories);
            fileSystemWatcher?.Dispose();
            fileSystemWatcherSubDirectories?.Dispose();
        }

        /// <summary>
        /// Topic that FieldManager.GKFieldTopic finds for the selected field. Its FolderPath is the
        /// source of GKFieldFolderPath, and its FolderPathOwner flag drives DisplayPathOwnerError.
        /// </summary>
        IFileSyncTopic gkFieldTopic;
        public IFileSyncTopic GKFieldTopic
        {
            get
            {
                return gkFieldTopic;
            }
            set
            {
                gkFieldTopic = value;
            }
        }

        /// <summary>
        /// False when no topic was found for the selected field.
        /// </summary>
        public bool FieldTopicIsFolderPathOwner
        {
            get
            {
                return GKFieldTopic != null && GKFieldTopic.FolderPathOwner;
            }
        }

        bool _displayPathOwnerError = false;
        /// <summary>
        /// Set by the SelectedField setter. It is true only when a field is selected, a topic was
        /// found and that topic is not the folder path owner.
        /// </summary>
        public bool DisplayPathOwnerError
        {
            set
            {
                _displayPathOwnerError = value;
                this.RaisePropertyChanged("DisplayPathOwnerError");
            }

            get
            {
                return _displayPathOwnerError;
            }
        }

        /// <summary>
        /// Gets or sets the selection tree items.
        /// </summary>
        /// <value>
        /// The selection tree items.
        /// </value>
        public ObservableCollection<FileSystemNode> SelectionTreeItems
        {
            get
            {
                return selectionTreeItems;
            }
            // Replacing the collection does not clear the old one. ApplyPendingHierarchyRefresh
            // clears the old collection itself before it assigns a new one.
            set
            {
                selectionTreeItems = value;
                if (selectionTreeItems != null)
                {
                    base.TrackForDisposal(selectionTreeItems);
                }
                this.RaisePropertyChanged("SelectionTreeItems");
            }
        }

        /// <summary>
        /// Selecting a new grower clears the farm, and with it the field and the Fields list.
        /// RefreshFarms then re-selects the farm whose ID is in selectedFarmID, or the first farm,
        /// which cascades down to the fields. Setting the same grower again does nothing.
        /// </summary>
        public Company SelectedGrower
        {
            set
            {
                if (selectedGrower != value)
                {
                    selectedGrower = value;
                    this.RaisePropertyChanged("SelectedGrower");

                    DeSelectFarm();
                    RefreshFarms();
                    ApplySelectionChange();
                }
            }
            get
            {
                return selectedGrower;
            }
        }
        /// <summary>
        /// The selected grower
        /// </summary>
        private Company selectedGrower;


        /// <summary>
        /// Selecting a new farm clears the field, and RefreshFields then re-selects the field whose
        /// ID is in selectedFieldID, or the first field. Setting the same farm again does nothing.
        /// </summary>
        public Farm_Desktop SelectedFarm
        {
            set
            {
                if (selectedFarm != value)
                {
                    selectedFarm = value;
                    this.RaisePropertyChanged("SelectedFarm");

                    DeSelectField();
                    RefreshFields();
                    ApplySelectionChange();
                }
            }
            get
            {
                return selectedFarm;
            }
        }
        /// <summary>
        /// The selected farm
        /// </summary>
        private Farm_Desktop selectedFarm;
        /// <summary>
        /// The selected field
        /// </summary>
        private Field _selectedField;
        /// <summary>
        /// The path and topic are cleared on every assignment. They are only looked up again when
        /// the new value differs from the current field.
        /// </summary>
        public Field SelectedField
        {
            set
            {
                this.GKFieldFolderPath = "";
                this.gkFieldTopic = null;
                if (_selectedField != value)
                {
                    _selectedField = value;
                    // A field counts as virtual when its FieldID matches one of the VirtualField
                    // entries given to the constructor. RefreshFields adds those entries to Fields
                    // as bare Field objects.
                    var isVirtual = (_selectedField != null && _virtualFields != null && _virtualFields.Any(x => x.ID == _selectedField.FieldID));
                    if (isVirtual)
                    {
                        // get virtual field
                        if (Fields.Count > 0)
                        {
                            // A virtual field has no topic of its own, so the topic of Fields[0]
                            // is used instead. That is a real field whenever the farm has one,
                            // because RefreshFields adds real fields first. Example: topic folder
                            // C:\Data\North and virtual field Trial give C:\Data\Trial. If that
                            // folder does not exist, the path is cleared again.
                            this.gkFieldTopic = Fields[0] == null ? null : FieldManager.GKFieldTopic(Fields[0], this.SelectedFarm, this.clientDeviceUser).GetAwaiter().GetResult();
                            if (this.gkFieldTopic != null)
                            {
                                this.GKFieldFolderPath = Path.Combine(Path.GetDirectoryName(this.gkFieldTopic.FolderPath.ToString()), this._selectedField.FieldName);
                                if (!Directory.Exists(this.GKFieldFolderPath))
                                {
                                    this.GKFieldFolderPath = string.Empty;
                                }
                            }
                        }
                    }
                    else
                    {
                        // GetAwaiter().GetResult() blocks the calling thread until the topic
                        // lookup has finished.
                        this.gkFieldTopic = SelectedField == null ? null : FieldManager.GKFieldTopic(this._selectedField, this.SelectedFarm, this.clientDeviceUser).GetAwaiter().GetResult();
                        if (this.gkFieldTopic != null)
                        {
                            this.GKFieldFolderPath = this.gkFieldTopic.FolderPath.ToString();
                        }
                    }

                    // Contacts that are not consultants keep their files in the MobileApp folder.
                    if (!String.IsNullOrWhiteSpace(this.GKFieldFolderPath) && !isVirtual && Farm_Manager.GetFarmContact(selectedFarm, clientDeviceUser.Contact).IsConsultant == false)
                    {
                        // Each non-blank path assignment recreates the watchers, so in this case
                        // they are set up twice, the second time on the MobileApp folder.
                        this.GKFieldFolderPath = Path.Combine(this.GKFieldFolderPath, "MobileApp");
                    }

                    // selectedFieldID keeps its old value when the field is cleared. That lets
                    // Refresh and RefreshFields find the same field again after they reset the
                    // selection.
                    selectedFieldID = SelectedField == null ? selectedFieldID : SelectedField.FieldID;
                    this.RaisePropertyChanged("SelectedField");

                    RaiseSelectedFieldChanged();

                    if (ShowSelectedSwatMap)
                    {
                        RefreshSelectedSwatMap();
                    }

                    // Reloading crop plantings also selects the newest one and queues
                    // SelectedCropPlantingChanged. ApplySelectionChange then queues a tree rebuild
                    // for the new path.
                    RefreshCropPlantings();
                    ApplySelectionChange();
                }
                // While ShowField is false, DisplayPathOwnerError keeps whatever value it had
                // before.
                if (this.ShowField)
                {
                    this.DisplayPathOwnerError = 
                        this.SelectedField != null
                        && this.GKFieldTopic != null
                        && !FieldTopicIsFolderPathOwner;
                }
            }
            get
            {
                return _selectedField;
            }
        }

        /// <summary>
        /// Mirrors the CropPlanting of SelectedCropPlantingViewModel and is only set through that
        /// property.
        /// </summary>
        public CropPlanting SelectedCropPlanting { get; private set; }

        private FieldFileSelector_CropPlanting_ViewModel _selectedCropPlantingViewModel;
        public FieldFileSelector_CropPlanting_ViewModel SelectedCropPlantingViewModel
        {
            set
            {
                // Setting the same instance returns early, so re-selecting it queues no events and
                // no rebuild.
                if (this._selectedCropPlantingViewModel == value) return;

                _selectedCropPlantingViewModel = value;
                this.SelectedCropPlanting = _selectedCropPlantingViewModel?.CropPlanting;
                this.RaisePropertyChanged("SelectedCropPlantingViewModel");
                RaiseSelectedCropPlantingChanged();
                ApplySelectionChange();
            }

            get
            {
                return _selectedCropPlantingViewModel;
            }
        }


        /// <summary>
        /// A new command is built each time this is read. Starting a folder path with
        /// UseShellExecute hands it to the Windows shell, which opens the folder.
        /// </summary>
        public ICommand OpenInExplorerCommand => new DelegateCommand(() =>
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = GKFieldFolderPath,
                UseShellExecute = true,
            };
            System.Diagnostics.Process.Start(startInfo);
        });

        /// <summary>
        /// After a yes/no prompt, deletes every checked node, folders and files alike, to the
        /// Recycle Bin. The count in the prompt includes checked folders.
        /// </summary>
        public ICommand DeleteSelectedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    List<FileSystemNode> checkedNodes = new List<FileSystemNode>();
                    GetTreeIsChecked(this.SelectionTreeItems, checkedNodes);
                    var result = System.Windows.MessageBox.Show($"Are you sure you want to Delete {checkedNodes.Count} Files?", "Delete Files", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No) return;

                    // GetTreeIsChecked lists each parent before its children, so the reversed list
                    // handles deeper items first. Example: with A and A\f.shp both checked, the
                    // file set of f.shp is deleted before folder A.
                    checkedNodes.Reverse();
                    foreach (var userDirectory in checkedNodes)
                    {
                        var fullFilePath = userDirectory.FilePath ?? string.Empty;

                        if (userDirectory.IsDirectory)
                        {
                            // With OnlyErrorDialogs, no progress dialog appears; only errors raise
                            // a dialog.
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(fullFilePath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        }
                        else
                        {
                            // Delete the file set for those that are associated ( Say for ESRI Shapefile )
                            List<string> fileset = TDExtensionHelper.GetFileSet(fullFilePath);
                            foreach (var file in fileset)
                            {
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(file, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Goes over every checked node, but renames only files with a .grd extension. Checked
        /// folders and other files are skipped, yet they still count in the number shown in the
        /// prompt.
        /// </summary>
        public ICommand RenamePixelizeCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var selected = new List<FileSystemNode>();
                    var stringToSearchFor = "-Pixelize";
                    GetTreeIsChecked(this.SelectionTreeItems, selected);
                    var result = System.Windows.MessageBox.Show($"Are you sure you want to Remove \"Pixelize\" in {selected.Count} Files?", "Rename Pixelize", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No) return;

                    foreach (var fileNode in selected)
                    {
                        var full = fileNode.FilePath;
                        // Only GRD files whose name contains the suffix are renamed; the match is
                        // case-sensitive.
                        if (Path.GetExtension(full) == ".grd" && Path.GetFileName(full).Contains(stringToSearchFor))
                        {
                            RenamePixelizeGRDFiles(full);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Renames every file in the GRD's folder whose name without extension equals the GRD's, so
        /// companion files with other extensions keep a matching base name. Example: m-Pixelize.grd
        /// and m-Pixelize.gri become m.grd and m.gri.
        /// </summary>
        private void RenamePixelizeGRDFiles(string grdPath)
        {
            var stringToSearchFor = "-Pixelize";
            var grdFileNameWithoutExtension = Path.GetFileNameWithoutExtension(grdPath);

            // The listing is taken once, before any file is moved, so the collision check compares
            // against the folder as it was at the start.
            var files = Directory.GetFiles(Path.GetDirectoryName(grdPath));
            foreach (var file in files)
            {
                var fileName = Path.GetFileNameWithoutExtension(file);

                // Check if the file is part of the GRD file set
                if (grdFileNameWithoutExtension == fileName)
                {
                    var containingDirectory = Path.GetDirectoryName(file);
                    var oldFileExtention = Path.GetExtension(file);
                    // Only the file name is changed; folder names keep the suffix, e.g.
                    // C:\A-Pixelize\m-Pixelize.grd becomes C:\A-Pixelize\m.grd.
                    var newFileName = Path.Combine(containingDirectory, Path.GetFileName(file).Replace(stringToSearchFor, ""));
                    // Example of a collision: if m.gri is already in the listing, m-Pixelize.gri
                    // becomes m-COPY.gri instead of m.gri.
                    var newFileNameWithoutExtention = Path.GetFileNameWithoutExtension(newFileName);

                    //Check if file already exists and add "-COPY" to the name before hand if it does already exist
                    if (files.Contains(newFileName))
                        File.Move(file, ($"{containingDirectory}/{newFileNameWithoutExtention}-COPY{oldFileExtention}"));
                    else
                        File.Move(file, newFileName);
                }
            }
        }

        /// <summary>
        /// Sets the client device user.
        /// </summary>
        public void SetClientDeviceUser(ClientDeviceUser clientDeviceUser)
        {
            // Also builds the user label: "FullName - CompanyName", only the name when the contact
            // has no company, and an empty string when there is no contact. Assigning CurrentUser
            // queues a SelectedFieldChanged.
            this.clientDeviceUser = clientDeviceUser;
            string currentUser = "";
            if (clientDeviceUser.Contact is Contact contact)
            {
                currentUser += contact.FullName;
                if (contact.Company is Company company)
                {
                    currentUser += " - " + company.CompanyName;
                }
            }
            CurrentUser = currentUser;
        }
        #endregion

        /// <summary>
        /// Every picker change comes through here, so a burst of cascading changes ends in one
        /// debounced tree rebuild.
        /// </summary>
        private void ApplySelectionChange()
        {
            // Reset lists
            RefreshHierarchy();
        }

        /// <summary>
        /// Clears from the bottom up: field, Fields, farm, Farms, then the grower. The selected*ID
        /// fields are left unchanged.
        /// </summary>
        private void DeSelectGrower()
        {
            DeSelectFarm();
            ViewModelBase_Manager.ClearBindingList<CropRecordsClientDB.Farm_Desktop>(Farms);
            this.SelectedGrower = null;
        }

        /// <summary>
        /// Clears the field, empties Fields, then clears the farm. Clearing the farm runs
        /// RefreshFields with no farm, which leaves the list empty.
        /// </summary>
        private void DeSelectFarm()
        {
            DeSelectField();
            ViewModelBase_Manager.ClearBindingList<Field>(Fields);
            this.SelectedFarm = null;
        }

        /// <summary>
        /// Copies the Apply and Opacity values of the given layer files onto the file nodes whose
        /// FilePath matches exactly. File nodes with no match are unchecked and reset to opacity
        /// 100.
        /// </summary>
        internal void SetSelection(BindingList<FieldMaps3DFile> layerFiles)
        {
            // Create a non-visible FileSystemNode to act as the top of the
            // tree for the layerFiles binding list.
            FileSystemNode userDirectory = new FileSystemNode(null, true, false);
            userDirectory.ChildNodes = selectionTreeItems;
            SetLayerFilesSelection(userDirectory, layerFiles);
        }

        /// <summary>
        /// Recursive. A node counts as a file when its ChildNodes is null. GetTree gives every
        /// folder a collection, even an empty one, so empty folders are never handled as files.
        /// </summary>
        private void SetLayerFilesSelection(FileSystemNode userDirectory, BindingList<FieldMaps3DFile> layerFiles)
        {
            ignoreSelectionChanges = true;
            foreach (var value in userDirectory.ChildNodes)
            {
                if (value.ChildNodes == null)
                {
                    FieldMaps3DFile availableLayerFile = null;
                    foreach (var layerFile in layerFiles)
                    {
                        if (layerFile.FilePath == value.FilePath)
                        {
                            availableLayerFile = layerFile;
                            break;
                        }
                    }
                    if (availableLayerFile != null)
                    {
                        value.IsSelected = availableLayerFile.Apply;
                        value.Opacity = availableLayerFile.Opacity;
                    }
                    else
                    {
                        value.IsSelected = false;
                        value.Opacity = 100;
                    }
                }
                else
                {
                    SetLayerFilesSelection(value, layerFiles);
                }
            }
            ignoreSelectionChanges = false;
        }

        /// <summary>
        /// Setting null still runs the SelectedField setter, which clears the path and topic and,
        /// when ShowField is on, clears DisplayPathOwnerError.
        /// </summary>
        private void DeSelectField()
        {
            this.SelectedField = null;
        }

        /// <summary>
        /// Returns null, and counts nothing, when the directory does not exist. It watches folder
        /// names, file names and last-write times. Changed, Created and Deleted share
        /// OnDirectoryChanged, and Renamed goes to OnDirectoryRenamed.
        /// </summary>
        private FileSystemWatcher CreateFileSystemWatcher(string path, bool includeSubDirectories = false)
        {

            FileSystemWatcher fileSystemWatcher = null;

            if (Directory.Exists(path))
            {
                fileSystemWatcher = new FileSystemWatcher();
                fileSystemWatcher.NotifyFilter = NotifyFilters.DirectoryName
                                             | NotifyFilters.FileName
                                             | NotifyFilters.LastWrite;
                fileSystemWatcher.Path = path;

                fileSystemWatcher.IncludeSubdirectories = includeSubDirectories;
                fileSystemWatcher.Changed += OnDirectoryChanged;
                fileSystemWatcher.Created += OnDirectoryChanged;
                fileSystemWatcher.Deleted += OnDirectoryChanged;
                fileSystemWatcher.Renamed += OnDirectoryRenamed;

                // Events are switched on only after every handler is attached, so no event fires
                // before its handler is in place.
                fileSystemWatcher.EnableRaisingEvents = true;
                ++activeFileSystemWatchers;
            }

            return fileSystemWatcher;
        }

        /// <summary>
        /// Does not dispose the watcher; DisposeFileSystemWatchers does that after calling this. A
        /// null watcher is skipped and not counted.
        /// </summary>
        private void DisableFileSystemWatcher(FileSystemWatcher watcher)
        {
            if (watcher == null) return;

            watcher.Changed -= OnDirectoryChanged;
            watcher.Created -= OnDirectoryChanged;
            watcher.Deleted -= OnDirectoryChanged;
            watcher.Renamed -= OnDirectoryRenamed;

            watcher.EnableRaisingEvents = false;

            --activeFileSystemWatchers;
        }

        /// <summary>
        /// Clears grower, farm and field, then rebuilds the lists. The selected*ID fields survive
        /// the clearing, so each list re-selects the same item by ID, or its first item if the ID
        /// is gone. Setting SelectedGrower inside RefreshGrowers already cascades to farms and
        /// fields; the calls below fill those lists again from the current selection.
        /// </summary>
        public override void Refresh()
        {
            SelectedGrower = null;
            SelectedFarm = null;
            SelectedField = null;
            // This assignment rebuilds the tree at once. With the field already cleared,
            // GKFieldFolderPath is empty, so the tree is empty.
            SelectedSwatMapFileName = string.Empty;
            RefreshGrowers();
            if (SelectedGrower != null)
            {
                RefreshFarms();
                if (SelectedFarm != null)
                {
                    RefreshFields();
                    if (ShowSelectedSwatMap)
                    {
                        RefreshSelectedSwatMap();
                    }
                }
            }
            RefreshHierarchy();
        }

        /// <summary>
        /// Fills Growers and selects the one whose ID equals selectedGrowerID. If none matches, the
        /// first grower is chosen and its ID stored; with an empty list, the ID is kept for a later
        /// refresh. Example: with B stored and list [A, B, C], B is selected; if B is gone, A is
        /// selected and becomes the stored ID.
        /// </summary>
        private void RefreshGrowers()
        {
            Growers.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList<Company>(Growers);
            bool set = false;

            // Create growers list from company rows.
            var growers = ClientDeviceUserManager.Growers(clientDeviceUser, true);
            for (int i = 0; i < growers.Count; ++i)
            {
                Growers.Add(growers[i]);
                if (growers[i].CompanyID == selectedGrowerID)
                {
                    SelectedGrower = growers[i];
                    set = true;
                }
            }
            if (!set)
            {
                SelectedGrower = (Growers.Count >= 1) ? Growers[0] : null;
                selectedGrowerID = SelectedGrower == null ? selectedGrowerID : SelectedGrower.CompanyID;
            }

            Growers.RaiseListChangedEvents = true;
            Growers.ResetBindings();
        }

        /// <summary>
        /// Uses the same selection rule as RefreshGrowers for the farms owned by SelectedGrower.
        /// With no grower, the list stays empty and SelectedFarm becomes null. Assigning
        /// SelectedFarm cascades into RefreshFields.
        /// </summary>
        private void RefreshFarms()
        {
            Farms.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList<CropRecordsClientDB.Farm_Desktop>(Farms);
            bool set = false;

            // Get farms associated with selected grower.
            if (SelectedGrower != null)
            {
                var farms = Company_Manager.FarmsOwnedByCompany(SelectedGrower);
                for (int i = 0; i < farms.Count; ++i)
                {
                    Farms.Add(farms[i]);
                    if (farms[i].FarmID == selectedFarmID)
                    {
                        SelectedFarm = farms[i];
                        set = true;
                    }
                }
            }
            if (!set)
            {
                SelectedFarm = (Farms.Count >= 1) ? Farms[0] : null;
                selectedFarmID = SelectedFarm == null ? selectedFarmID : SelectedFarm.FarmID;
            }

            Farms.RaiseListChangedEvents = true;
            Farms.ResetBindings();
        }

        /// <summary>
        /// Lists the selected farm's fields, then appends one entry per virtual field, and selects
        /// by selectedFieldID as the other lists do. Virtual fields are only added when a farm is
        /// selected.
        /// </summary>
        private void RefreshFields()
        {
            Fields.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList<CropRecordsClientDB.Field>(Fields);
            bool set = false;

            // Get fields associated with selected farm.
            if (SelectedFarm != null)
            {
                var fields = SelectedFarm.Fields();
                for (int i = 0; i < fields.Count; ++i)
                {
                    Fields.Add(fields[i]);
                    if (fields[i].FieldID == selectedFieldID)
                    {
                        SelectedField = fields[i];
                        set = true;
                    }
                }

                // Add virtual field
                if (_virtualFields != null)
                {
                    foreach (var virtualField in _virtualFields)
                    {
                        // Virtual entries are Field objects built with a null argument and with
                        // only FieldID and FieldName set. The SelectedField setter recognises them
                        // by their ID.
                        Field field = new Field(null);
                        field.FieldID = virtualField.ID;
                        field.FieldName = virtualField.FieldName;
                        this.Fields.Add(field);
                        if (field.FieldID == selectedFieldID)
                        {
                            SelectedField = field;
                            set = true;
                        }
                    }
                }
            }
            if (!set)
            {
                SelectedField = (Fields.Count >= 1) ? Fields[0] : null;
                selectedFieldID = SelectedField == null ? selectedFieldID : SelectedField.FieldID;
            }

            Fields.RaiseListChangedEvents = true;
            Fields.ResetBindings();
        }

        /// <summary>
        /// Asks FieldWorkOrder_SwatMapSelectedAdapter for the map chosen for the selected field and
        /// stores its name; with no field, the name becomes null. Each assignment rebuilds the tree
        /// at once, so the marker set in GetTree follows the new name.
        /// </summary>
        private void RefreshSelectedSwatMap()
        {
            FieldRepository_Desktop fieldRepositoryDesktop = new FieldRepository_Desktop
                (this.clientDeviceUser.CRDataContext());
            FieldOperationGroundTruthDataRepository fieldOperationGroundTruthDataRepository = new FieldOperationGroundTruthDataRepository
                (this.clientDeviceUser.CRDataContext());

            FieldWorkOrder_SwatMapSelectedAdapter adapter = new FieldWorkOrder_SwatMapSelectedAdapter
                (fieldRepositoryDesktop, fieldOperationGroundTruthDataRepository);
            if (this.SelectedField == null)
            {
                this.SelectedSwatMapFileName = null;
                return;
            }
            adapter.SetField(this.SelectedField);
            this.SelectedSwatMapFileName = adapter.SelectedMap;
        }

        /// <summary>
        /// Needs both a field and a farm; otherwise the list stays empty. Plantings are listed
        /// newest crop year first, so the automatic selection below picks the newest crop year.
        /// </summary>
        private void RefreshCropPlantings()
        {
            CropPlantingsViewModels.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList<FieldFileSelector_CropPlanting_ViewModel>(CropPlantingsViewModels);

            if (this._selectedField != null && this.selectedFarm != null )
            {
                // Get cropplantings associated with selected field.
                var cropPlantings = FieldManager.CropPlantings(this._selectedField).OrderByDescending(t => t.CropYear).ToList();
                foreach (var cp in cropPlantings)
                {
                    CropPlantingsViewModels.Add(new FieldFileSelector_CropPlanting_ViewModel(cp));
                }
            }

            // Selecting through the property queues a SelectedCropPlantingChanged and a tree
            // rebuild. With no plantings, the selection becomes null.
            SelectedCropPlantingViewModel = CropPlantingsViewModels.Count > 0 ? CropPlantingsViewModels[0] : null;

            CropPlantingsViewModels.RaiseListChangedEvents = true;
            CropPlantingsViewModels.ResetBindings();
        }

        /// <summary>
        /// Public entry point for a debounced rebuild: it marks the rebuild pending and restarts
        /// the 1 s quiet period, and ApplyPending does the work on a later tick.
        /// </summary>
        public void RefreshHierarchy()
        {
            Interlocked.CompareExchange(ref pendingHierarchyRefreshState, (int)PendingStates.Pending, (int)PendingStates.None);
            lastHierarchyRefresh = DateTime.Now;
        }

        /// <summary>
        /// Builds a new tree from GKFieldFolderPath, keeps the expanded state of folders by full
        /// path, clears the old collection and swaps the new one in. The flag setters call it
        /// directly; ApplyPending calls it for queued requests. A folder renamed between rebuilds
        /// comes back collapsed, because its path has changed.
        /// </summary>
        private void ApplyPendingHierarchyRefresh()
        {
            // Create a list of the file system nodes that are expanded. These will be re-expanded
            // when the selection item is recreated.
            List<string> expansion = new List<string>();
            expansion.Add(GKFieldFolderPath);
            GetTreeExpansion(SelectionTreeItems, expansion);

            // Generate new selection item and let the old one be cleaned up automatically.
            ObservableCollection<FileSystemNode> selectionTreeItems = new ObservableCollection<FileSystemNode>();
            // A blank or missing folder gives an empty tree, so clearing the field empties the
            // view.
            if (!String.IsNullOrWhiteSpace(GKFieldFolderPath) && Directory.Exists(GKFieldFolderPath))
            {
                selectionTreeItems = GetTree(GKFieldFolderPath, expansion, false);
            }
            if (SelectionTreeItems != null)
            {
                ViewModelBase_Manager.ClearObservableCollection(SelectionTreeItems);
            }
            SelectionTreeItems = selectionTreeItems;
            base.TrackForDisposal(SelectionTreeItems);
            HierarchyRefreshed?.Invoke(this, new EventArgs());
        }

        private void ApplyPendingSelectedFieldChanged()
        {
            SelectedFieldChanged?.Invoke(this, new EventArgs());
        }

        private void ApplyPendingSelectedCropPlantingChanged()
        {
            SelectedCropPlantingChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Collects the FilePath of every expanded node at any depth, depth first.
        /// </summary>
        private void GetTreeExpansion(ObservableCollection<FileSystemNode> directories,
            List<string> expansion)
        {
            if (directories != null)
            {
                foreach (var directory in directories)
                {
                    if (directory.IsExpanded) expansion.Add(directory.FilePath);
                    GetTreeExpansion(directory.ChildNodes, expansion);
                }
            }
        }

        /// <summary>
        /// Walks depth first and adds each parent before its children. DeleteSelectedCommand relies
        /// on that order when it reverses the list.
        /// </summary>
        private void GetTreeIsChecked(ObservableCollection<FileSystemNode> directories,
            List<FileSystemNode> checkedFileSystemNodes)
        {
            if (directories != null)
            {
                foreach (var directory in directories)
                {
                    if (directory.IsSelected) checkedFileSystemNodes.Add(directory);
                    GetTreeIsChecked(directory.ChildNodes, checkedFileSystemNodes);
                }
            }
        }

        /// <summary>
        /// Builds one level from the file system and recurses into each subfolder. Folders come
        /// first, in GetDirectories order, followed by permitted files sorted by name. Folders are
        /// listed whether or not they hold any permitted file.
        /// </summary>
        private ObservableCollection<FileSystemNode> GetTree(String path, List<string> expansion, bool isParentCheckable)
        {
            ObservableCollection<FileSystemNode> directoriesAndFiles = new ObservableCollection<FileSystemNode>();
            if (Directory.Exists(path))
            {   // Start with directory items...
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                var directories = dirInfo.GetDirectories();
                foreach (var directory in directories)
                { // Figure out if directory is to be expanded...
                    FileSystemNode childNode = new FileSystemNode(directory.FullName, true, DirectoriesAreCheckable);
                    // Expansion is restored by an exact full-path match against the list gathered
                    // before the rebuild.
                    if (expansion.Contains(directory.FullName))
                    {
                        childNode.IsExpanded = true;
                    }
                    if (DirectoriesAreCheckable)
                    {
                        childNode.IsSelectedChanged += new EventHandler(UserDirectory_IsSelectedChanged);
                    }
                    // Add children of directory
                    childNode.ChildNodes = GetTree(directory.FullName, expansion, DirectoriesAreCheckable);
                    // Auto expand Mobile app folder
                    if (!ShowFileManagementFunctions && childNode.FilePath.ToLowerInvariant().EndsWith("mobileapp"))
                    {
                        childNode.IsExpanded = true;
                    }

                    directoriesAndFiles.Add(childNode);
                }

                // If listing or reading the files throws, the exception is swallowed, and this
                // level keeps only what was added before the failure.
                try
                {   // Get list of files
                    List<FieldMaps3DFile> files = new List<FieldMaps3DFile>();
                    var fileInfos = dirInfo.GetFiles();
                    foreach (var fileInfo in fileInfos)
                    {
                        // Extensions are lowercased before the lookup, so permittedFileTypes must
                        // hold lowercase entries with the dot, such as ".shp". Names containing
                        // "_tiled.kmz" are left out even when ".kmz" is permitted.
                        if (permittedFileTypes.Contains(fileInfo.Extension.ToLower()) &&
                            !fileInfo.Name.Contains(@"_tiled.kmz"))
                        {
                            FieldMaps3DFile item = new FieldMaps3DFile();
                            item.FilePath = fileInfo.FullName;
                            item.FileName = fileInfo.Name;
                            files.Add(item);
                        }
                    }

                    // Sort the layer files by name.
                    files = files.OrderByAlphaNumeric(t => t.FileName).ToList();

                    // Set their apply and opacity.
                    foreach (var fileInfo in files)
                    {
                        FileSystemNode childNode = new FileSystemNode(fileInfo.FilePath, false, FilesAreCheckable);
                        // The FieldMaps3DFile items here only get a path and a name, so Apply
                        // carries whatever value the type starts with. Opacity always starts at
                        // 100.
                        childNode.IsSelected = fileInfo.Apply;
                        childNode.Opacity = 100;

                        if (FilesAreCheckable)
                        {
                            childNode.IsSelectedChanged += new EventHandler(UserFile_IsSelectedChanged);
                        }
                        if (this.ShowSelectedSwatMap)
                        {
                            // The marker goes only on a file whose Name equals the selected map
                            // name and whose containing folder path ends in mobileapp, ignoring
                            // case.
                            if (this.SelectedSwatMapFileName == childNode.Name
                                && path.ToLowerInvariant().EndsWith("mobileapp"))
                            {
                                childNode.IsSelectedSwatMap = true;
                            }
                        }

                        // Focus handlers are attached to every file node, checkable or not.
                        childNode.IsFocusedChanged += new EventHandler(UserFile_IsFocusedChanged);

                        directoriesAndFiles.Add(childNode);
                    }

                    // Clean up
                    ViewModelBase_Manager.ClearList(files);
                }
                catch (Exception)
                {

                }
            }

            return directoriesAndFiles;
        }

        /// <summary>
        /// Pushes a folder's new check state to its direct children. When
        /// DeleteAndRenamePixelizeVisible is off, checking a folder checks only its .grd children
        /// and unchecks the rest; unchecking it unchecks all of them. Example: checking folder F
        /// with a.grd, b.shp and subfolder S checks a.grd and unchecks b.shp and S, since S has no
        /// extension.
        /// </summary>
        private void UserDirectory_IsSelectedChanged(Object sender, EventArgs e)
        {
            if (!ignoreSelectionChanges)
            {
                FileSystemNode parentDirectory = (FileSystemNode)sender;
                foreach (var childNode in parentDirectory.ChildNodes)
                {
                    if (!this.DeleteAndRenamePixelizeVisible)
                    {
                        if (parentDirectory.IsSelected && Path.GetExtension(childNode.FilePath).ToLowerInvariant() != ".grd")
                        {
                            childNode.IsSelected = false;
                        }
                        else
                        {
                            childNode.IsSelected = parentDirectory.IsSelected;
                        }
                    }
                    else
                    {
                        childNode.IsSelected = parentDirectory.IsSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Each change collects the full selection again, so checking k files one by one raises k
        /// events, each with a longer list.
        /// </summary>
        private void UserFile_IsSelectedChanged(Object sender, EventArgs e)
        {
            if (!ignoreSelectionChanges)
            {
                RaiseSelectionChanged(GetSelectedFilesEventArgs());
            }
        }

        private void UserFile_IsFocusedChanged(Object sender, EventArgs e)
        {
            RaiseFocusChanged(GetFocusedFilesEventArgs());
        }

        private FileSelectionEventArgs GetSelectedFilesEventArgs()
        {
            var e = new FileSelectionEventArgs(GetSelectedLayerFiles());
            return e;
        }

        private FileSelectionEventArgs GetFocusedFilesEventArgs()
        {
            var e = new FileSelectionEventArgs(GetFocusedLayerFiles());
            return e;
        }

        /// <summary>
        /// Checks every file node at any depth; folders themselves are not checked.
        /// ignoreSelectionChanges is not set, so with FilesAreCheckable on, each change can raise
        /// its own SelectionChanged.
        /// </summary>
        public void SelectAllLayerFiles()
        {
            FileSystemNode userDirectory = new FileSystemNode(null, true, false);
            userDirectory.ChildNodes = selectionTreeItems;
            SelectAllLayerFiles(userDirectory);
        }

        /// <summary>
        /// Returns the path and opacity of every checked file at any depth, in tree order. Folders
        /// are never included.
        /// </summary>
        public List<(string FileName, uint Opacity)> GetSelectedLayerFiles()
        {
            List<(string fileName, uint opacity)> layerFiles = new List<(string fileName, uint opacity)>();
            FileSystemNode userDirectory = new FileSystemNode(null, true, false);
            userDirectory.ChildNodes = selectionTreeItems;
            GetLayerFiles(userDirectory, layerFiles, true);
            return layerFiles;
        }

        /// <summary>
        /// Same walk as GetSelectedLayerFiles, but it keeps files by IsFocused instead of
        /// IsSelected.
        /// </summary>
        public List<(string FileName, uint Opacity)> GetFocusedLayerFiles()
        {
            List<(string fileName, uint opacity)> layerFiles = new List<(string fileName, uint opacity)>();
            FileSystemNode userDirectory = new FileSystemNode(null, true, false);
            userDirectory.ChildNodes = selectionTreeItems;
            GetLayerFilesFocused(userDirectory, layerFiles, true);
            return layerFiles;
        }

        /// <summary>
        /// Same walk as GetSelectedLayerFiles, but it keeps the files that are not checked.
        /// </summary>
        public List<(string FileName, uint Opacity)> GetUnSelectedLayerFiles()
        {
            List<(string fileName, uint opacity)> layerFiles = new List<(string fileName, uint opacity)>();
            FileSystemNode userDirectory = new FileSystemNode(null, true, false);
            userDirectory.ChildNodes = selectionTreeItems;
            GetLayerFiles(userDirectory, layerFiles, false);
            return layerFiles;
        }

        private void SelectAllLayerFiles(FileSystemNode userDirectory)
        {
            foreach (var value in userDirectory.ChildNodes)
            {
                if (value.ChildNodes == null)
                {
                    value.IsSelected = true;
                }
                else
                {
                    SelectAllLayerFiles(value);
                }
            }
        }

        /// <summary>
        /// selectionStatus decides which files are kept: true keeps checked files and false keeps
        /// unchecked ones.
        /// </summary>
        private void GetLayerFiles(FileSystemNode userDirectory,
                                   List<(string fileName, uint opacity)> layerFiles,
                                   bool selectionStatus)
        {
            foreach (var value in userDirectory.ChildNodes)
            {
                if (value.ChildNodes == null)
                {
                    if (value.IsSelected == selectionStatus)
                    {
                        layerFiles.Add((value.FilePath, value.Opacity));
                    }
                }
                else
                {
                    GetLayerFiles(value, layerFiles, selectionStatus);
                }
            }
        }

        private void GetLayerFilesFocused(FileSystemNode userDirectory,
                                   List<(string fileName, uint opacity)> layerFiles,
                                   bool focusStatus)
        {
            foreach (var value in userDirectory.ChildNodes)
            {
                if (value.ChildNodes == null)
                {
                    if (value.IsFocused == focusStatus)
                    {
                        layerFiles.Add((value.FilePath, value.Opacity));
                    }
                }
                else
                {
                    GetLayerFilesFocused(value, layerFiles, focusStatus);
                }
            }
        }

        /// <summary>
        /// Watcher events arrive on worker threads, so the refresh is posted to the captured
        /// context. Every event posts its own callback: RefreshHierarchy collapses them into one
        /// rebuild, but FileStructureChanged is raised once per event.
        /// </summary>
        private void OnDirectoryChanged(object source, FileSystemEventArgs e)
        {
            if (syncContext != null) syncContext.Post((o) => ApplyDirectoryChange(), null);
        }

        private void OnDirectoryRenamed(object source, RenamedEventArgs e)
        {
            if (syncContext != null) syncContext.Post((o) => ApplyDirectoryChange(), null);
        }

        /// <summary>
        /// Runs on the thread of the captured context, so both the queued rebuild and the
        /// FileStructureChanged handlers run there.
        /// </summary>
        private void ApplyDirectoryChange()
        {
            RefreshHierarchy();
            this.RaiseFileStructureChanged(new EventArgs());
        }


        /// <summary>
        /// Unhooks the watchers and the timer so neither calls back into the disposed view model,
        /// clears the tree on the UI thread, and disposes the crop planting view models. Exceptions
        /// during cleanup are swallowed, and base.Dispose runs after the try block.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // A repeated call skips the cleanup but still reaches base.Dispose.
                if (!isDisposed)
                {
                    DisposeFileSystemWatchers();
                    ViewModelBase_Manager.ClearBindingList(CropPlantingsViewModels);
                    applyPendingTimer.Stop();
                    applyPendingTimer.Tick -= ApplyPendingTimer_Tick;
                    ViewModelBase_Manager.ClearBindingList(CropPlantingsViewModels);
                    this.RunOnUIThread(() =>
                    {
                        ViewModelBase_Manager.ClearObservableCollection(selectionTreeItems);
                    });

                    this.SelectedCropPlantingViewModel?.Dispose();
                    foreach (var item in CropPlantingsViewModels)
                    {
                        item.Dispose();
                    }
                }
                isDisposed = true;
            }
            catch { }
            base.Dispose();
          
        }
        #region Drag Drop - Implementation of IDropTarget
        /// <summary>
        /// Controls the drag and drop when we are moving a directory or file
        /// </summary>
        /// <param name="dropInfo"></param>
        public void DragOver(IDropInfo dropInfo)
        {
            // Picks the drop effect while a tree node is dragged. It refuses the drop when file
            // management is hidden or the data is not a FileSystemNode. It allows Move with a
            // highlight onto another folder, and Move with an insert marker next to a file or on
            // empty space.
            if (this.ShowFileManagementFunctions == false)
            {
                dropInfo.Effects = DragDropEffects.None;
                return;
            }
            if(dropInfo.Data is FileSystemNode userFolder)
            {
                // Attempt to drop on a Directory or file
                if (dropInfo.TargetItem is FileSystemNode targetUserFolder)
                {
                    // Don't allow dragging and dropping to the same directory or if drop on the same collection
                    if (Path.GetDirectoryName(userFolder.FilePath) == targetUserFolder.DropOnDirectoryName
                       || dropInfo.TargetCollection == dropInfo.DragInfo.SourceCollection)
                    {
                        // Refused when the target resolves to the item's current folder, or when
                        // source and target collections are the same, which is a reorder within
                        // one level.
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else if (targetUserFolder.IsDirectory)
                    {
                        // Don't allow dragging a parent folder to a child folder
                        if (userFolder.IsDirectory
                            && targetUserFolder.FilePath.StartsWith(userFolder.FilePath + Path.DirectorySeparatorChar))
                        {
                            // The separator is appended before StartsWith, so dragging C:\F\A
                            // blocks dropping into C:\F\A\B but not into C:\F\AB.
                            dropInfo.Effects = DragDropEffects.None;
                        }
                        else
                        {
                            dropInfo.Effects = DragDropEffects.Move;
                            dropInfo.DropTargetAdorner = GongSolutions.Wpf.DragDrop.DropTargetAdorners.Highlight;
                        }
                    }
                    // Don't allow dragging a parent folder next to a file in a child folder
                    else if (userFolder.IsDirectory
                              && targetUserFolder.DropOnDirectoryName.StartsWith(userFolder.FilePath + Path.DirectorySeparatorChar))
                    {
                        // The same parent-into-child rule applies when dropping beside a file that
                        // sits inside one of the dragged folder's subfolders.
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.Move;
                        dropInfo.DropTargetAdorner = GongSolutions.Wpf.DragDrop.DropTargetAdorners.Insert;
                    }
                }
                else
                {
                    // Do not allow dropping to the current parent directory
                    if (Path.GetDirectoryName(userFolder.FilePath) == gkFieldFolderPath)
                    {
                        // Dropping on empty space targets the root folder, so an item already
                        // directly in that folder cannot be moved there.
                        dropInfo.Effects = DragDropEffects.None;
                    }
                    else
                    {
                        dropInfo.Effects = DragDropEffects.Move;
                        dropInfo.DropTargetAdorner = GongSolutions.Wpf.DragDrop.DropTargetAdorners.Insert;
                    }
                }
            }
            else
            {
                dropInfo.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Performs the actual drop operation and actual file move, not just drag and drop changes
        /// </summary>
        /// <param name="dropInfo"></param>
        public void Drop(IDropInfo dropInfo)
        {
            // Moves the dragged folder or file set into the target node's DropOnDirectoryName, or
            // into the root folder when dropped on empty space. The tree is not rebuilt here;
            // active watchers report the move and queue RefreshHierarchy.
            if (dropInfo.Data is FileSystemNode userFolder)
            {
                string targetDirectory;
                // If item was dropped onto directory or another file use it else use the current directory
                if (dropInfo.TargetItem is FileSystemNode targetUserFolder)
                {
                    targetDirectory = targetUserFolder.DropOnDirectoryName;
                }
                else
                {
                    targetDirectory = gkFieldFolderPath;
                }

                if (userFolder.IsDirectory)
                {
                    // A folder keeps its name: C:\F\A dropped into C:\G becomes C:\G\A. If C:\G\A
                    // already exists, the move stops with a warning.
                    string destination = Path.Combine(targetDirectory, Path.GetFileName(userFolder.FilePath));
                    if (userFolder.FilePath != destination)
                    {
                        if (Directory.Exists(destination))
                        {
                            MessageBox.Show($"Folder already exists.", "Folder Exists", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        try
                        {
                            Directory.Move(userFolder.FilePath, destination);
                        }
                        catch (Exception)
                        {
                            // Any failure from Directory.Move, such as a locked file or a move
                            // across volumes, shows the same general warning.
                            MessageBox.Show($"Invalid move", "Invalid Move", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }
                else
                {
                    // Get filesets for dropped file and new destination file in case they are different
                    List<String> currentFileSet = TDExtensionHelper.GetFileSet(userFolder.FilePath);
                    // Both file sets are computed so MoveFileSet can pair each current file with
                    // its destination. The same name is passed as the old and the new name, so the
                    // set keeps its name.
                    List<String> newFileSet = TDExtensionHelper.GetFileSet(Path.Combine(targetDirectory, Path.GetFileName(userFolder.FilePath)));

                    // Perform actual file set move.  They will be renamed in the target folder.
                    FileSystemNode.MoveFileSet(Path.GetFileNameWithoutExtension(userFolder.FilePath), Path.GetFileNameWithoutExtension(userFolder.FilePath), Path.GetDirectoryName(userFolder.FilePath), targetDirectory, currentFileSet, newFileSet);
                }
            }
        }
        #endregion
    }
}
