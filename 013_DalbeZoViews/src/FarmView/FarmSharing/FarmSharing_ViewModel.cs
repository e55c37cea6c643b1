/*
 * Backs a WPF view that lists the companies holding permissions on one farm and the farm's GK
 * field folders with their file sync links to other companies. Through its commands the user can
 * add or edit company permissions and request, approve, decline or break folder links. SetApp must
 * run first, because it stores the app and farm that every server call uses and then loads both
 * lists. Each server call runs on a worker thread through Task.Run, and its result is applied in a
 * continuation on the synchronization context captured at call time, so the bound BindingLists are
 * only changed there. After each successful change, the affected list is reloaded from the server
 * rather than patched locally.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.FarmSharing {
    [SRDITransient]
    public class FarmSharing_ViewModel : ViewModelBase {

        /// <summary>
        /// Farm set by SetApp. Its FarmID goes into every request, so a load or command run before
        /// SetApp would dereference null.
        /// </summary>
        private Farm_Desktop _farm1;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _serverConnection;

        private string _farmName = "";
        public string FarmName {
            get { return _farmName; }
            set {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private bool _fileSyncSharingSectionVisible = false;
        public bool FileSyncSharingSectionVisible {
            get { return _fileSyncSharingSectionVisible; }
            set {
                _fileSyncSharingSectionVisible = value;
                RaisePropertyChanged("FileSyncSharingSectionVisible");
            }
        }

        /// <summary>
        /// Returns the WPF view type paired with this view model.
        /// </summary>
        public override Type WPFViewType() {
            return typeof(FarmSharingView);
        }

        /// <summary>
        /// The server connection stored here is passed to every request helper in this class.
        /// </summary>
        public FarmSharing_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection) {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        /// <summary>
        /// The farm is stored before LoadData because both loaders read _farm1.FarmID. FarmName is
        /// assigned before HeaderText so the header shows the new name.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm1) {
            App = app;

            _farm1 = farm1;

            FarmName = farm1.FarmName;
            FileSyncSharingSectionVisible = true;

            HeaderText = "Farm Sharing - " + FarmName;

            LoadData();

        }

        /// <summary>
        /// Starts both loads without waiting for either, so they may finish in either order. Each
        /// one replaces only its own list.
        /// </summary>
        public void LoadData() {
            GetCompanyFarmPermissions();
            GetCompanyFarmFileSyncPermissions();
        }
        /// <summary>
        /// Companies that are affiliated but hold no permission on this farm yet. These are the
        /// only choices offered by ShareCommand. Both lists are cleared and refilled on every
        /// successful permissions load.
        /// </summary>
        private List<ServerSync_GetCompanyFarmPermissions_Company_V1> AffiliatedCompanies = new();
        /// <summary>
        /// Every affiliated company, whether or not it already has a farm permission.
        /// RequestGKFieldDirectoriesLinkCommand offers these.
        /// </summary>
        private List<ServerSync_GetCompanyFarmPermissions_Company_V1> AllAffiliatedCompanies = new();
        public BindingList<FarmSharing_CompanyFarmPermission_ViewModel> CompanyFarmPermissions { get; set; } = new BindingList<FarmSharing_CompanyFarmPermission_ViewModel>();
        /// <summary>
        /// The result is captured by the closure and read in a continuation that runs whether the
        /// request completed or faulted. A thrown exception therefore leaves result null and the
        /// lists unchanged. TaskScheduler.FromCurrentSynchronizationContext throws when the calling
        /// thread has no synchronization context, so this must be called from the UI thread or from
        /// a continuation already scheduled there.
        /// </summary>
        public void GetCompanyFarmPermissions() {
            GetCompanyFarmPermissionsResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyFarmPermissionsRequest.GetCompanyFarmPermissions(_serverConnection, _farm1.FarmID);
            }).ContinueWith(t => {
                if (result != null && result.Errors == false) {

                    AffiliatedCompanies.Clear();
                    AllAffiliatedCompanies.Clear();

                    // Example: the affiliates are A, B and C, and only B has a permission.
                    // AffiliatedCompanies becomes A and C, while AllAffiliatedCompanies becomes A,
                    // B and C.
                    foreach (var ca in result.CompanyAffiliates) {
                        if (result.CompanyFarmPermissions.Any(cfp => cfp.CompanyID ==ca.CompanyID) == false) {
                            AffiliatedCompanies.Add(ca);
                        }
                        AllAffiliatedCompanies.Add(ca);
                    }

                    // The share button is enabled only while at least one affiliate is still
                    // without a permission.
                    EnableSharingButton = (AffiliatedCompanies.Count > 0);

                    // The grid is rebuilt from scratch, so deleted or changed permissions from the
                    // server replace the previous rows entirely.
                    CompanyFarmPermissions.Clear();
                    foreach (ServerSync_GetCompanyFarmPermissions_CompanyFarmPermission_V1 cfp in result.CompanyFarmPermissions) {
                        FarmSharing_CompanyFarmPermission_ViewModel vm = new FarmSharing_CompanyFarmPermission_ViewModel();
                        vm.SetApp(App, this);
                        vm.CompanyName = cfp.CompanyName;
                        vm.CompanyFarmPermission = cfp;
                        // Consultant takes precedence over Farmer, and Farmer over any operator
                        // flag. If no checked flag is set, PermissionLevel is left as the row view
                        // model initialised it.
                        if (cfp.IsConsultant) {
                            vm.PermissionLevel = "Consultant";
                        }
                        else if (cfp.IsFarmer) {
                            vm.PermissionLevel = "Farmer";
                        }
                        else if (cfp.IsFieldOperator || cfp.IsFieldScoutingOperator || cfp.IsFertilizerOperator || cfp.IsSeederOperator || cfp.IsSoilTestOperator || cfp.IsSprayOperator || cfp.IsHarvester || cfp.IsVariableRateOperator) {
                            vm.PermissionLevel = "Operator";
                        }

                        CompanyFarmPermissions.Add(vm);

                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Loads the farm's GK field folders with their link state and replaces GKFieldFolders. The
        /// same path as GetCompanyFarmPermissions applies: a failed or faulted request leaves the
        /// current list untouched.
        /// </summary>
        public void GetCompanyFarmFileSyncPermissions() {
            GetCompanyFarmFileSyncPermissionsResultDTO result = null;
            Task.Run(async () => {
                result = await GetCompanyFarmFileSyncPermissionsRequest.GetCompanyFarmFileSyncPermissions(_serverConnection, _farm1.FarmID);
            }).ContinueWith(t => {
                if (result != null && result.Errors == false) {

                    // Clearing first means the previous rows and their RowSelected flags are
                    // discarded on every reload, so a refresh resets the user's selection.
                    GKFieldFolders.Clear();

                    List<FarmSharing_GKFieldFolder_ViewModel> tempGKFieldFolders = new List<FarmSharing_GKFieldFolder_ViewModel>();
                    foreach (ServerSync_GetCompanyFarmFileSyncPermissions_GKField_V1 fieldFolder in result.GKFields) {
                        FarmSharing_GKFieldFolder_ViewModel vm = new FarmSharing_GKFieldFolder_ViewModel();
                        vm.SetGKField(App, fieldFolder);
                        tempGKFieldFolders.Add(vm);
                    }

                    // List.Sort with no comparer uses the element type's default comparison, so
                    // the order is whatever FarmSharing_GKFieldFolder_ViewModel defines. Sorting
                    // the temporary list lets the bound list receive items already in order.
                    tempGKFieldFolders.Sort();

                    foreach(FarmSharing_GKFieldFolder_ViewModel vm in tempGKFieldFolders) {
                        GKFieldFolders.Add(vm);
                    }
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private bool _enableSharingButton;
        public bool EnableSharingButton {
            get { return _enableSharingButton; }
            set {
                _enableSharingButton = value;
                OnPropertyChanged("EnableSharingButton");
            }
        }

        /// <summary>
        /// A new DelegateCommand is built on every get. The dialog receives only the companies not
        /// yet sharing this farm, together with this view model.
        /// </summary>
        public ICommand ShareCommand {
            get {
                return new DelegateCommand(() => {
                    FarmSharing_ShareFarm_ViewModel vm = new FarmSharing_ShareFarm_ViewModel();
                    vm.SetData(AffiliatedCompanies, this);
                    App.DisplayWPFWindow(null, "Farm Sharing", ResizeMode.NoResize, new FarmSharing_ShareFarm_WPF(), vm);
                });
            }
        }

        /// <summary>
        /// Adds a whole-farm permission for one company, then reloads the permission list so the
        /// new row appears and the share button is re-evaluated.
        /// </summary>
        public void ShareWithCompany(Guid CompanyID, string permissionType) {
            AddCompanyFarmPermissionResultDTO result = null;
            Task.Run(async () => {

                bool isConsultant = false;
                bool isFarmer = false;
                bool isSprayOperator = false;
                bool isHarvester = false;
                bool isVariableRateOperator = false;
                bool wholeFarmPermission = true;
                bool isSeederOperator = false;
                bool isSoilTestOperator = false;
                bool isFieldOperator = false;
                bool isFertilizerOperator = false;
                bool isFieldScoutingOperator = false;

                // Matching is exact and case-sensitive. Any other value, including "Operator",
                // sends every role flag as false; wholeFarmPermission is true in every case.
                if (permissionType == "Consultant") {
                    isConsultant = true;
                }
                else if (permissionType == "Farmer") {
                    isFarmer = true;
                }


                result = await AddCompanyFarmPermissionRequest.AddCompanyFarmPermission(_serverConnection, _farm1.FarmID, CompanyID, isConsultant, isFarmer, isSprayOperator, isHarvester, isVariableRateOperator, wholeFarmPermission, isSeederOperator, isSoilTestOperator, isFieldOperator, isFertilizerOperator, isFieldScoutingOperator);
            }).ContinueWith(t => {
                // A refresh needs both Errors false and Success true. A call that returned without
                // errors but with Success false changes nothing on screen.
                if (result != null && result.Errors == false && result.Success) {
                    GetCompanyFarmPermissions();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// The flags are forwarded unchanged, in the parameter order of EditCompanyFarmPermission.
        /// Swapping two arguments at a call site would silently grant the wrong role.
        /// </summary>
        public void EditCompanyPermissions(Guid CompanyID, bool isConsultant, bool isFarmer, bool isSprayOperator, bool isHarvester, bool isVariableRateOperator, bool wholeFarmPermission, bool isSeederOperator, bool isSoilTestOperator, bool isFieldOperator, bool isFertilizerOperator, bool isFieldScoutingOperator) {
            EditCompanyFarmPermissionResultDTO result = null;
            Task.Run(async () => {

                result = await EditCompanyFarmPermissionRequest.EditCompanyFarmPermission(_serverConnection, _farm1.FarmID, CompanyID, isConsultant, isFarmer, isSprayOperator, isHarvester, isVariableRateOperator, wholeFarmPermission, isSeederOperator, isSoilTestOperator, isFieldOperator, isFertilizerOperator, isFieldScoutingOperator);
            }).ContinueWith(t => {
                if (result != null && result.Errors == false && result.Success) {
                    GetCompanyFarmPermissions();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Field folder rows shown in the file sync section. Their RowSelected flags decide which
        /// folders the link commands below act on.
        /// </summary>
        public BindingList<FarmSharing_GKFieldFolder_ViewModel> GKFieldFolders { get; set; } = new BindingList<FarmSharing_GKFieldFolder_ViewModel>();


        /// <summary>
        /// Marks every current folder row as selected. Rows added by a later reload start from
        /// their own default.
        /// </summary>
        public ICommand SelectAllGKFieldsCommand {
            get {
                return new DelegateCommand(() => {
                    foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                        vm.RowSelected = true;
                    }
                });
            }
        }

        /// <summary>
        /// Clears the selection on every current folder row.
        /// </summary>
        public ICommand SelectNoGKFieldsCommand {
            get {
                return new DelegateCommand(() => {
                    foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                        vm.RowSelected = false;
                    }
                });
            }
        }


        /// <summary>
        /// Unlike ShareCommand, this offers all affiliates, including companies that already hold a
        /// farm permission.
        /// </summary>
        public ICommand RequestGKFieldDirectoriesLinkCommand {
            get {
                return new DelegateCommand(() => {
                    FarmSharing_RequestFileSyncLink_ViewModel vm = new FarmSharing_RequestFileSyncLink_ViewModel();
                    vm.SetData(AllAffiliatedCompanies, this);
                    App.DisplayWPFWindow(null, "Farm Sharing - Link GK Field Directories", ResizeMode.NoResize, new FarmSharing_RequestFileSyncLink_WPF(), vm);
                });
            }
        }
        /// <summary>
        /// Sends one link request for each pair of selected folder and company. Example: two
        /// selected fields and three companies give six requests, all for this farm. The returned
        /// Task is not tied to the Task.Run chain, so awaiting it does not wait for the server
        /// reply.
        /// </summary>
        public async Task CreateFarmFieldFileSyncLinks(List<Guid> otherCompanyIDs, string shareType, string shareDirection) {
            CreateFarmFileSyncLinksResultDTO result = null;
            Task.Run(async () => {

                List<CreateFarmFileSyncLinkRequest> requests = new List<CreateFarmFileSyncLinkRequest>();
                foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                    if (vm.RowSelected) {
                        foreach (var otherCompanyID in otherCompanyIDs) {
                            CreateFarmFileSyncLinkRequest cr = new CreateFarmFileSyncLinkRequest();
                            cr.FarmID = _farm1.FarmID;
                            cr.FieldID = vm.FieldID;
                            cr.OtherCompanyID = otherCompanyID;
                            // The topic type is fixed, so this method only ever links GK field
                            // folders.
                            cr.TopicType = "GK-Field";
                            cr.ShareType = shareType;
                            cr.ShareDirection = shareDirection;
                            requests.Add(cr);
                        }
                    }
                }

                // All pairs go to the server in a single call. An empty list, from no selection or
                // no companies, is still sent.
                result = await CreateFarmFileSyncLinksRequest.CreateFarmFileSyncLinks(_serverConnection, requests);
            }).ContinueWith(t => {
                if (result != null && result.Errors == false) {
                    GetCompanyFarmFileSyncPermissions();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Collects the distinct other companies among selected folders' links whose status for
        /// this company is "Requested". One company is approved directly, several open a dialog,
        /// and none does nothing.
        /// </summary>
        public ICommand ApproveGKFieldDirectoriesLinkCommand {
            get {
                return new DelegateCommand(() => {
                    List<Tuple<Guid, string>> companies = new List<Tuple<Guid, string>>();
                    foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                        if (vm.RowSelected) {
                            foreach (var link in vm.GKField.Links) {
                                if (link.ThisCompanyStatus == "Requested") {
                                    if (companies.Any(t => t.Item1 == link.OtherCompanyID) == false) {
                                        companies.Add(new Tuple<Guid, string>(link.OtherCompanyID, link.OtherCompanyName));
                                    }
                                }
                            }
                        }
                    }

                    // Example: F1 has requested link L1 from company X, and F2 has requested link
                    // L2, also from X. With one company found, L1 and L2 are accepted at once with
                    // no dialog.
                    if (companies.Count == 1) {
                        List<Guid> fileSyncTopicLinkIDs = new List<Guid>();
                        foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                            if (vm.RowSelected) {
                                foreach (var link in vm.GKField.Links) {
                                    if (link.ThisCompanyStatus == "Requested") {
                                        // Each link ID is kept once, even if it appears in more
                                        // than one selected folder.
                                        if (fileSyncTopicLinkIDs.Any(t => t == link.FileSyncTopicLinkID) == false) {
                                            fileSyncTopicLinkIDs.Add(link.FileSyncTopicLinkID);
                                        }
                                    }
                                }
                            }
                        }
                        AcceptFarmFieldFileSyncLinks(fileSyncTopicLinkIDs);
                    }
                    else if (companies.Count > 1) {
                        FarmSharing_AcceptFileSyncLink_ViewModel vm = new FarmSharing_AcceptFileSyncLink_ViewModel();
                        vm.SetData(this);
                        App.DisplayWPFWindow(null, "Farm Sharing - Approve Links", ResizeMode.NoResize, new FarmSharing_AcceptFileSyncLink_WPF(), vm);
                    }

                    
                });
            }
        }

        /// <summary>
        /// Unlike approve and deny, there is no status filter here. Every link on a selected folder
        /// counts, whatever its state, both when counting companies and when collecting IDs to
        /// delete.
        /// </summary>
        public ICommand BreakGKFieldDirectoriesLinkCommand {
            get {
                return new DelegateCommand(() => {
                    List<Tuple<Guid, string>> companies = new List<Tuple<Guid, string>>();
                    foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                        if (vm.RowSelected) {
                            foreach (var link in vm.GKField.Links) {
                                if (companies.Any(t => t.Item1 == link.OtherCompanyID) == false) {
                                         companies.Add(new Tuple<Guid, string>(link.OtherCompanyID, link.OtherCompanyName));
                                }
                            }
                        }
                    }

                    if(companies.Count == 1) {
                        List<Guid> fileSyncTopicLinkIDs = new List<Guid>();
                        foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                            if (vm.RowSelected) {
                                foreach (var link in vm.GKField.Links) {
                                    if (fileSyncTopicLinkIDs.Any(t => t == link.FileSyncTopicLinkID) == false) {
                                        fileSyncTopicLinkIDs.Add(link.FileSyncTopicLinkID);
                                    }
                                }
                            }
                        }
                        DeleteFarmFieldFileSyncLinks(fileSyncTopicLinkIDs);
                    }
                    else if(companies.Count > 1) {
                        FarmSharing_DeleteFileSyncLink_ViewModel vm = new FarmSharing_DeleteFileSyncLink_ViewModel();
                        vm.SetData(this);
                        App.DisplayWPFWindow(null, "Farm Sharing - Delete Links", ResizeMode.NoResize, new FarmSharing_DeleteFileSyncLink_WPF(), vm);
                    }
                });
            }
        }

        /// <summary>
        /// Uses the same "Requested" filter and one-or-many decision as approve. A single company's
        /// requested links are removed through DeleteFarmFieldFileSyncLinks rather than accepted.
        /// </summary>
        public ICommand DenyGKFieldDirectoriesLinkCommand {
            get {
                return new DelegateCommand(() => {
                    List<Tuple<Guid, string>> companies = new List<Tuple<Guid, string>>();
                    foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                        if (vm.RowSelected) {
                            foreach (var link in vm.GKField.Links) {
                                if (link.ThisCompanyStatus == "Requested") {
                                    if (companies.Any(t => t.Item1 == link.OtherCompanyID) == false) {
                                        companies.Add(new Tuple<Guid, string>(link.OtherCompanyID, link.OtherCompanyName));
                                    }
                                }
                            }
                        }
                    }

                    if (companies.Count == 1) {
                        List<Guid> fileSyncTopicLinkIDs = new List<Guid>();
                        foreach (FarmSharing_GKFieldFolder_ViewModel vm in GKFieldFolders) {
                            if (vm.RowSelected) {
                                foreach (var link in vm.GKField.Links) {
                                    if (link.ThisCompanyStatus == "Requested") {
                                        if (fileSyncTopicLinkIDs.Any(t => t == link.FileSyncTopicLinkID) == false) {
                                            fileSyncTopicLinkIDs.Add(link.FileSyncTopicLinkID);
                                        }
                                    }
                                }
                            }
                        }
                        DeleteFarmFieldFileSyncLinks(fileSyncTopicLinkIDs);
                    }
                    else if (companies.Count > 1) {
                        FarmSharing_DeclineFileSyncLink_ViewModel vm = new FarmSharing_DeclineFileSyncLink_ViewModel();
                        vm.SetData(this);
                        App.DisplayWPFWindow(null, "Farm Sharing - Decline Links", ResizeMode.NoResize, new FarmSharing_DeclineFileSyncLink_WPF(), vm);
                    }
                });
            }
        }

        /// <summary>
        /// The UI scheduler is captured on the calling thread, before Task.Run, because the worker
        /// thread has no synchronization context to take it from. Each link ID is accepted in its
        /// own server call, one after another. Example: three IDs give three calls and up to three
        /// reloads. A call with errors skips its reload, but the loop goes on to the next ID.
        /// </summary>
        public void AcceptFarmFieldFileSyncLinks(List<Guid> fileSyncTopicLinkIDs) {
            AcceptFarmFileSyncLinksResultDTO result = null;
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Run(async () => {
                
                foreach (Guid fileSyncTopicLinkID in fileSyncTopicLinkIDs) {
                    List<AcceptFarmFileSyncLinkRequest> requests = new List<AcceptFarmFileSyncLinkRequest>();
                    AcceptFarmFileSyncLinkRequest r = new AcceptFarmFileSyncLinkRequest();
                    r.FileSyncTopicLinkID = fileSyncTopicLinkID;
                    requests.Add(r);

                    if (requests.Count > 0) {
                        result = await AcceptFarmFileSyncLinksRequest.AcceptFarmFileSyncLinks(_serverConnection, requests);
                        if (result != null && result.Errors == false) {
                            // The reload is posted to the UI thread and awaited only until
                            // GetCompanyFarmFileSyncPermissions has started its own background
                            // load. The next accept call does not wait for that load to finish.
                            await Task.Factory.StartNew(() => {
                                GetCompanyFarmFileSyncPermissions();
                            }, CancellationToken.None, TaskCreationOptions.None, uiScheduler);
                        }
                    }
                }

                
            });
        }

        /// <summary>
        /// Unlike accepting, all deletions are batched into one request. An empty ID list makes no
        /// server call, leaves result null, and so skips the reload.
        /// </summary>
        public void DeleteFarmFieldFileSyncLinks(List<Guid> fileSyncTopicLinkIDs) {
            DeleteFarmFileSyncLinksResultDTO result = null;
            Task.Run(async () => {

                List<DeleteFarmFileSyncLinkRequest> requests = new List<DeleteFarmFileSyncLinkRequest>();
                foreach (Guid fileSyncTopicLinkID in fileSyncTopicLinkIDs) {
                    DeleteFarmFileSyncLinkRequest r = new DeleteFarmFileSyncLinkRequest();
                    r.FileSyncTopicLinkID = fileSyncTopicLinkID;
                    requests.Add(r);
                }
                if (requests.Count > 0) {
                    result = await DeleteFarmFileSyncLinksRequest.DeleteFarmFileSyncLinks(_serverConnection, requests);
                }
            }).ContinueWith(t => {
                if (result != null && result.Errors == false) {
                    GetCompanyFarmFileSyncPermissions();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Asks the server to add file sync topics for this farm, then reloads the folder list if
        /// the call reported no errors.
        /// </summary>
        public ICommand ConfigureFileSyncDirectoriesCommand {
            get {
                return new DelegateCommand(() => {
                    AddFileSyncTopicsForFarmResultDTO result = null;
                    Task.Run(async () => {
                        result = await AddFileSyncTopicsForFarmRequest.AddFileSyncTopicsForFarm(_serverConnection, _farm1.FarmID);
                    }).ContinueWith(t => {
                        if (result != null && result.Errors == false) {
                            GetCompanyFarmFileSyncPermissions();
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }
    }
}
