/*
 * Drives the weed picker window. It shows a field's weed observations two at a time, filtered to
 * one group of weed types, and builds a comma-separated weed text in Weeds. SetApp must be called
 * first: it sets the starting text, the field and the group, then InitializeWeedTypes fills the
 * type filter, loads the observations and optionally appends matching weeds. Showing an
 * observation fills a list of weed row view models and also records each weed's text in that
 * observation's WeedDescriptions, which AutoAddWeeds later reads. Commands append single weeds,
 * append a fixed light-weeds phrase, abbreviate severity words and page through older
 * observations. OkPressed tells the caller whether the window was closed with OK.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.Reports.CropReportEditor {
    public class CropReportEditor_WeedPicker_View_ViewModel : ViewModelBase {
        private Field _field;

        /// <summary>
        /// Weed types shown for the current group. PopulateWeedsList skips every observation detail
        /// whose WeedType is not in this list.
        /// </summary>
        private readonly List<string> weedTypesToSelect = new List<string>();
        private WeedSelectionType weedSelectionType;
        /// <summary>
        /// Observations in the order FieldManager returns them. Index 0 is the one the paging
        /// commands treat as newest.
        /// </summary>
        private readonly List<WeedObservationsStruct> weedObservations = new List<WeedObservationsStruct>();
        /// <summary>
        /// Position of the observation in the right-hand pane; the left-hand pane shows the entry
        /// after it.
        /// </summary>
        private int weedObservationIndex = 0;

        private string fieldName = "";
        private string weedGroup = "";
        private string weeds = "";
        private string observationDate1 = "";
        private string observationDate2 = "";
        /// <summary>
        /// Read by the caller after the window closes. It stays false when the window is closed
        /// through Cancel.
        /// </summary>
        public bool OkPressed = false;

        public override Type WPFViewType() {
            return typeof(CropReportEditor_WeedPicker_View);
        }

        /// <summary>
        /// Weeds1 backs the left pane (the entry after the current index) and Weeds2 the right pane
        /// (the entry at the index).
        /// </summary>
        public BindingList<CropReportEditor_WeedPicker_Weed_View_ViewModel> Weeds1 { get; set; } = new BindingList<CropReportEditor_WeedPicker_Weed_View_ViewModel>();

        public BindingList<CropReportEditor_WeedPicker_Weed_View_ViewModel> Weeds2 { get; set; } = new BindingList<CropReportEditor_WeedPicker_Weed_View_ViewModel>();

        public string FieldName {
            get => fieldName;

            set {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        public string WeedGroup {
            get => weedGroup;

            set {
                weedGroup = value;
                RaisePropertyChanged("WeedGroup");
            }
        }

        public string Weeds {
            get => weeds;

            set {
                weeds = value;
                RaisePropertyChanged("Weeds");
            }
        }

        public string ObservationDate1 {
            get => observationDate1;

            set {
                observationDate1 = value;
                RaisePropertyChanged("ObservationDate1");
            }
        }

        public string ObservationDate2 {
            get => observationDate2;

            set {
                observationDate2 = value;
                RaisePropertyChanged("ObservationDate2");
            }
        }

        public CropReportEditor_WeedPicker_View_ViewModel() { }

        public void SetApp(CropRecordsApp app, Field field, string weeds, WeedSelectionType weedSelectionType, bool automaticallyAddWeeds) {
            this.App = app;
            HeaderText = "Pick Weeds";

            // Backing fields are written directly and the change is raised by hand, which has the
            // same effect on bindings as going through the setters.
            this.weeds = weeds;
            RaisePropertyChanged("Weeds");

            _field = field;
            fieldName = field.FieldName;
            RaisePropertyChanged("FieldName");

            this.weedSelectionType = weedSelectionType;
            InitializeWeedTypes(automaticallyAddWeeds);
        }

        /// <summary>
        /// Order matters. The filter must be filled before observations are shown, and observations
        /// must be shown before AutoAddWeeds runs, because showing them is what fills
        /// WeedDescriptions.
        /// </summary>
        private void InitializeWeedTypes(bool automaticallyAddWeeds) {
            this.weedTypesToSelect.Clear();

            // A selection type not handled here leaves the filter empty, so no weeds are listed or
            // auto-added.
            switch (weedSelectionType) {
                case WeedSelectionType.Annuals:
                    this.weedTypesToSelect.Add("Grassy Annual");
                    this.weedTypesToSelect.Add("Broadleaf Annual");

                    this.WeedGroup = "Annuals";
                    break;

                case WeedSelectionType.WinterAnnualsPerennials:
                    this.weedTypesToSelect.Add("Winter Annual");
                    this.weedTypesToSelect.Add("Perennial");
                    this.weedTypesToSelect.Add("Biennial");

                    this.WeedGroup = "Winter Annuals / Perennials";
                    break;
            }

            LoadWeedObservations();

            if (automaticallyAddWeeds)
                AutoAddWeeds();
        }

        /// <summary>
        /// Rebuilds the list with fresh structs, so descriptions collected during an earlier load
        /// do not carry over. weedObservationIndex keeps its current value.
        /// </summary>
        private void LoadWeedObservations() {
            weedObservations.Clear();

            foreach (var weedObservation in FieldManager.WeedObservations(_field)) {
                var weedObservationsStruct = new WeedObservationsStruct {
                    WeedObservationDate = weedObservation.ObservationDate.ToLongDateString(),
                    WeedObservationID = weedObservation.WeedObservationID,
                    WeedObservation = weedObservation
                };

                weedObservations.Add(weedObservationsStruct);
            }

            ShowWeedObservationAtIndex();
        }

        /// <summary>
        /// Maps the index to the two panes, using null where an entry is missing. With three
        /// observations, index 0 shows entry 1 on the left and entry 0 on the right, and index 1
        /// shows entry 2 and entry 1. With a single observation the left pane is empty.
        /// </summary>
        private void ShowWeedObservationAtIndex() {

            WeedObservationsStruct weedObservation1 = null;
            WeedObservationsStruct weedObservation2 = null;

            if (weedObservationIndex < weedObservations.Count) {
                weedObservation1 = weedObservations[weedObservationIndex];
            }

            if (weedObservationIndex + 1 < weedObservations.Count) {
                weedObservation2 = weedObservations[weedObservationIndex + 1];
            }

            ShowWeedObservations(weedObservation2, weedObservation1);
        }

        /// <summary>
        /// A null observation blanks its pane's date and empties its list.
        /// </summary>
        private void ShowWeedObservations(WeedObservationsStruct leftObservation, WeedObservationsStruct rightObservation) {
            this.ObservationDate1 = leftObservation?.WeedObservationDate ?? "";
            this.ObservationDate2 = rightObservation?.WeedObservationDate ?? "";

            PopulateWeedsList(leftObservation, Weeds1);
            PopulateWeedsList(rightObservation, Weeds2);
        }

        private void PopulateWeedsList(WeedObservationsStruct weedObservationStruct, BindingList<CropReportEditor_WeedPicker_Weed_View_ViewModel> weedsList) {
            // Cleared even for a null observation, so a pane with no data shows nothing.
            this.ClearBindingList(weedsList);

            if (weedObservationStruct == null) {
                return;
            }

            var weedObservationDetailsSortedByWeedName = weedObservationStruct.WeedObservation.WeedObservationDetailsSortedByWeedName();

            foreach (var weedObservationDetail in weedObservationDetailsSortedByWeedName) {

                // if the observed weed type isn't one of the weed types we're interested in
                // then skip it
                if (!this.weedTypesToSelect.Contains(weedObservationDetail.WeedType)) {
                    continue;
                }

                var weedViewModel = new CropReportEditor_WeedPicker_Weed_View_ViewModel();

                // Each weed gets two texts: the row shows the name first, while the text added to
                // Weeds puts severity first. For example, name Cleavers with severity Light shows
                // "Cleavers - Light" and adds "Light Cleavers".
                var weedDescriptionFullText = weedObservationDetail.WeedName + " - " + weedObservationDetail.Severity;               
                var weedDescriptionRoundTrip = weedObservationDetail.Severity + " " + weedObservationDetail.WeedName;

                weedViewModel.SetWeed(this.App,
                    weedDescriptionFullText,
                    weedDescriptionRoundTrip);

                weedsList.Add(weedViewModel);

                // Each weed shown is also recorded on its observation; these recorded texts are
                // the candidates AutoAddWeeds picks from.
                weedObservationStruct.WeedDescriptions.Add(weedDescriptionRoundTrip);
            }
        }

        /**
        *  Check if we should add the weed description based on the presence of the following words:
        *    Severe
        *    Moderate
        *    wild oats
        *    cleavers
        *    Light     
        *  
        */
        private void AutoAddWeeds() {
            // Uses only entry 0, whatever the panes currently show, and leaves Weeds unchanged
            // when there are no observations. A matching description is appended with a comma
            // separator unless the current text already contains it as a substring. Example: Weeds
            // "Severe Wild Oats" with descriptions "Severe Wild Oats" and "Light Cleavers" becomes
            // "Severe Wild Oats, Light Cleavers".
            if (weedObservations.Count == 0) return;

            var currentWeeds = this.Weeds;

            foreach (var weedDescription in weedObservations[0].WeedDescriptions) {
                if (this.ShouldAutoAddWeed(weedDescription)) {
                    if (currentWeeds.Contains(weedDescription)) {
                        continue;
                    }

                    if (currentWeeds.Length > 0) {
                        currentWeeds += ", ";
                    }

                    currentWeeds += weedDescription;
                }
            }

            // Assigned once at the end, so bindings see a single change.
            this.Weeds = currentWeeds;
        }

        private bool ShouldAutoAddWeed(string weedDescription) {
            // The tests are case-insensitive substring matches, so "Very Light" also matches
            // through "Light".
            return    weedDescription.ContainsIgnoreCase("Severe")
                   || weedDescription.ContainsIgnoreCase("Moderate")
                   || weedDescription.ContainsIgnoreCase("wild oats")
                   || weedDescription.ContainsIgnoreCase("cleavers")
                   || weedDescription.ContainsIgnoreCase("Light");
        }

        private ICommand addWeedsAutomaticallyCommand;
        public ICommand AddWeedsAutomaticallyCommand {
            get => addWeedsAutomaticallyCommand ?? (addWeedsAutomaticallyCommand = new DelegateCommand(AddWeedsAutomaticallyAction));
        }

        private void AddWeedsAutomaticallyAction() {
            AutoAddWeeds();
        }

        private ICommand lightWeedsCommand;
        public ICommand LightWeedsCommand {
            get => lightWeedsCommand ?? (lightWeedsCommand = new DelegateCommand(LightWeedsAction));
        }

        private void LightWeedsAction() {
            // Case-sensitive check against the backing field; the phrase is added at most once.
            if (weeds.Contains("Light Weeds")) {
                return;
            }

            var currentWeeds = weeds;

            if (currentWeeds.Length > 0) {
                currentWeeds += ", ";
            }

            currentWeeds += "Light Weeds";

            Weeds = currentWeeds;
        }

        private ICommand abbreviateSeveritiesCommand;
        public ICommand AbbreviateSeveritiesCommand {
            get => abbreviateSeveritiesCommand ?? (abbreviateSeveritiesCommand = new DelegateCommand(AbbreviateSeveritiesAction));
        }

        private void AbbreviateSeveritiesAction() {
            // Order matters: "Very Light" must be replaced before "Light", or it would become
            // "Very L". Example: "Very Light Cleavers, Light Oats" becomes "VL Cleavers, L Oats".
            var currentWeeds = weeds;

            currentWeeds = ReplaceIgnoreCase(currentWeeds, "Virtually None", "VN");
            currentWeeds = ReplaceIgnoreCase(currentWeeds, "Very Light", "VL");
            currentWeeds = ReplaceIgnoreCase(currentWeeds, "Moderate", "mod");
            currentWeeds = ReplaceIgnoreCase(currentWeeds, "Severe", "SV");
            currentWeeds = ReplaceIgnoreCase(currentWeeds, "Light", "L");

            Weeds = currentWeeds;
        }

        /// <summary>
        /// Escapes the search text so it is matched literally and without regard to case. The
        /// replacement strings passed in contain no regex substitution characters.
        /// </summary>
        private static string ReplaceIgnoreCase(string input, string oldValue, string newValue) {
            return System.Text.RegularExpressions.Regex.Replace(input, System.Text.RegularExpressions.Regex.Escape(oldValue), newValue, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        private ICommand nextWeedObservationCommand;
        public ICommand NextWeedObservationCommand {
            get => nextWeedObservationCommand ?? (nextWeedObservationCommand = new DelegateCommand(NextWeedObservationAction));
        }

        private void NextWeedObservationAction() {
            // Can't go any newer than 0
            if (weedObservationIndex > 0) {
                // Stepping down moves both panes one entry toward index 0.
                weedObservationIndex--;
                ShowWeedObservationAtIndex();
            }
        }

        private ICommand previousWeedObservationCommand;
        public ICommand PreviousWeedObservationCommand {
            get => previousWeedObservationCommand ?? (previousWeedObservationCommand = new DelegateCommand(PreviousWeedObservationAction));
        }

        /// <summary>
        /// The index stops at Count - 2 so the left pane always has an entry; with five
        /// observations the index runs from 0 to 3. With two or fewer observations the command does
        /// nothing.
        /// </summary>
        private void PreviousWeedObservationAction() {
            // show the last 2 observations only
            if (weedObservationIndex < (weedObservations.Count - 2)) {
                weedObservationIndex++;
                ShowWeedObservationAtIndex();
            }
        }

        private ICommand okCommand;
        public ICommand OkCommand {
            get => okCommand ?? (okCommand = new DelegateCommand(OkAction));
        }

        private void OkAction() {
            // Set before closing so the caller can read it once the window has gone.
            OkPressed = true;
            this.CloseParentWindow();
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand {
            get => cancelCommand ?? (cancelCommand = new DelegateCommand(CancelAction));
        }

        private void CancelAction() {
            this.CloseParentWindow();
        }

        private RelayCommand<CropReportEditor_WeedPicker_Weed_View_ViewModel> addWeedCommand;
        public RelayCommand<CropReportEditor_WeedPicker_Weed_View_ViewModel> AddWeedCommand {
            get => addWeedCommand ?? (addWeedCommand = new RelayCommand<CropReportEditor_WeedPicker_Weed_View_ViewModel>(AddWeedAction));
        }

        /// <summary>
        /// Appends the row's WeedDescription (severity first) with a comma separator unless Weeds
        /// already contains it as a substring. A completed task is returned because the relay
        /// command expects a Task.
        /// </summary>
        private Task AddWeedAction(CropReportEditor_WeedPicker_Weed_View_ViewModel weed) {

            if (Weeds.Contains(weed.WeedDescription)) {
                return Task.CompletedTask;
            }

            if (Weeds.Length > 0) {
                Weeds += ", ";
            }

            Weeds += weed.WeedDescription;

            return Task.CompletedTask;
        }

        public override void RefreshChildTabbedViews() { }

        /// <summary>
        /// Empties both weed lists before base disposal.
        /// </summary>
        public override void Dispose() {
            this.ClearBindingList(Weeds1);
            this.ClearBindingList(Weeds2);
           
            base.Dispose();
        }
    }

    /// <summary>
    /// Bundle for one observation: the observation itself, its ID, its long-date text for the pane
    /// header, and the weed texts collected when it is shown.
    /// </summary>
    internal class WeedObservationsStruct {
        public WeedObservation WeedObservation;
        public Guid WeedObservationID = Guid.Empty;
        public string WeedObservationDate = "";
        public List<string> WeedDescriptions = new List<string>();
    }
}
