/*
 * Builds the editor for a company's landform modification tables: CompanyLandFormsView_ViewModel
 * lists the company's LandFormMod records as headings, and selecting one rebuilds a tree of four
 * sections, each holding one row per LandFormType and each row three categories (Fertility, Seed,
 * Yield Goals). The selected table's Description and Region are written back and saved as soon as
 * they change. Adding and deleting act on the database directly, while the heading list follows
 * notices from App.crNotificationSource filtered by company. SetApp must run first, since it sets
 * App and company and loads the headings that SetLandFormMod falls back to. The view itself only
 * filters keystrokes in numeric text boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyLandForms
{
    /// <summary>
    /// One row of a section: a single LandFormType with one category view model per fixed category
    /// name.
    /// </summary>
    public class CompanyLandFormsSectionRowViewModel : ViewModelBase
    {
        public BindingList<CompanyLandFormsSectionRowCategoryViewModel> Categories { get; set; }

        private string identifier = "";
        private string identifierDescription = "";

        public CompanyLandFormsSectionRowViewModel()
        {
            Categories = new BindingList<CompanyLandFormsSectionRowCategoryViewModel>();
        }

        public string Identifier
        {
            get { return identifier; }
            set
            {
                identifier = value;
                OnPropertyChanged("Identifier");
            }
        }

        public string IdentifierDescription
        {
            get { return identifierDescription; }
            set
            {
                identifierDescription = value;
                OnPropertyChanged("IdentifierDescription");
            }
        }

        /// <summary>
        /// Fields are assigned directly, with no change notice, because callers build a new
        /// instance and call this before adding it to a bound list, so the view reads the values
        /// when it first binds. Each call discards earlier categories and makes three, all sharing
        /// the same LandFormMod, table and type; a section of 4 types thus holds 4 rows and 12
        /// categories.
        /// </summary>
        public void SetData(LandFormMod landFormMod, CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable, LandFormType landFormType)
        {
            identifier = landFormType.Id;
            identifierDescription = landFormType.Description;

            ViewModelBase_Manager.ClearBindingList(Categories);

            List<string> categoryNames = new List<string>
            {
                "Fertility",
                "Seed",
                "Yield Goals"
            };

            foreach (string categoryName in categoryNames)
            {
                CompanyLandFormsSectionRowCategoryViewModel vm = new CompanyLandFormsSectionRowCategoryViewModel();
                vm.SetData(categoryName, landFormMod, landFormModificationTable, landFormType);
                Categories.Add(vm);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Categories);
            base.Dispose();
        }
    }


    /// <summary>
    /// One titled group of rows, one per LandFormType in the list it is given.
    /// </summary>
    public class CompanyLandFormsSectionViewModel : ViewModelBase
    {
        public BindingList<CompanyLandFormsSectionRowViewModel> SectionRows { get; set; }

        private string sectionName;

        public CompanyLandFormsSectionViewModel()
        {
            SectionRows = new BindingList<CompanyLandFormsSectionRowViewModel>();
        }

        public string SectionName
        {
            get { return sectionName; }
            set
            {
                sectionName = value;
                OnPropertyChanged("SectionName");
            }
        }

        /// <summary>
        /// Like the row's SetData, this sets the name field without notice and rebuilds SectionRows
        /// from empty, so the list passed in decides the row count and order; an empty list gives a
        /// section with no rows.
        /// </summary>
        public void SetData(string sectionName, LandFormMod landFormMod, CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable, List<LandFormType> landFormTypes)
        {
            this.sectionName = sectionName;
            ViewModelBase_Manager.ClearBindingList(SectionRows);

            foreach (LandFormType landFormType in landFormTypes)
            {
                CompanyLandFormsSectionRowViewModel vm = new CompanyLandFormsSectionRowViewModel();
                vm.SetData(landFormMod, landFormModificationTable, landFormType);
                SectionRows.Add(vm);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(SectionRows);
            base.Dispose();
        }
    }


    /// <summary>
    /// Interaction logic for CompanyLandFormsView.xaml
    /// </summary>
    public partial class CompanyLandFormsView : UserControl
    {
        public CompanyLandFormsView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The pattern matches any run of characters other than digits, the dot and the minus sign,
        /// so typed text such as "a" or "1e" is rejected while "5", "." or "-" gets through. Each
        /// typed piece is checked on its own, so the rule limits which characters appear, not their
        /// arrangement.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            Regex regex = new Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
            {
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// Page-level view model: owns the heading list of the company's landform tables, the currently
    /// selected table and the section tree built for it.
    /// </summary>
    public class CompanyLandFormsView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyLandFormsView);
        }

        #region Private members

        private Company company;

        #endregion Private members

        #region Public Members

        public BindingList<CompanyLandFormsHeadingCategoryViewModel> Categories { get; set; }

        public BindingList<LandFormModHeadingViewModel> CompanyLandFormModsList { get; set; }

        private LandFormModHeadingViewModel selectedLandFormModHeading;
        /// <summary>
        /// Bound to the heading list selection; a non-null value makes SetLandFormMod rebuild the
        /// page for that table, while null only clears the field and leaves the shown table as it
        /// was.
        /// </summary>
        public LandFormModHeadingViewModel SelectedLandFormModHeading
        {
            get { return selectedLandFormModHeading; }
            set
            {
                selectedLandFormModHeading = value;
                if (selectedLandFormModHeading != null)
                {
                    SetLandFormMod(selectedLandFormModHeading.LandFormMod);
                }
            }
        }


        public BindingList<CompanyLandFormsSectionViewModel> LandFormSections { get; set; }

        #endregion Public Members

        #region Public Properties

        private string _Description = "";
        /// <summary>
        /// Writes through to _SelectedLandFormMod and saves only when the text differs from the
        /// record's value, so a table must be selected first. SetLandFormMod fills _Description
        /// directly so that loading a table does not run this save.
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
                if(_SelectedLandFormMod.Description != _Description)
                {
                    _SelectedLandFormMod.Description = _Description;
                    _SelectedLandFormMod.Save();
                }
            }
        }

        private string _Category = "";
        /// <summary>
        /// Unlike Description and Region, an edit here is only stored and announced; nothing is
        /// written to the record.
        /// </summary>
        public String Category
        {
            get { return _Category; }
            set
            {
                _Category = value;
                OnPropertyChanged("Category");
            }
        }

        private string _CompanyName = "";
        public String CompanyName
        {
            get { return _CompanyName; }
            set
            {
                _CompanyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        private string _Region = "";
        /// <summary>
        /// Same write-through as Description: the selected record is updated and saved only when
        /// the region text actually changes.
        /// </summary>
        public string Region
        {
            get { return _Region; }
            set
            {
                _Region = value;
                OnPropertyChanged("Region");
                if(_SelectedLandFormMod.Region != _Region)
                {
                    _SelectedLandFormMod.Region = _Region;
                    _SelectedLandFormMod.Save();
                }
            }
        }

        private bool _ShowLandFormTable;
        /// <summary>
        /// Both properties share _ShowLandFormTable and each setter raises both notices, so a
        /// binding to one always sees the inverse of the other; setting HideLandFormTable to true,
        /// for instance, stores false and refreshes both.
        /// </summary>
        public bool ShowLandFormTable
        {
            get { return _ShowLandFormTable; }
            set
            {
                _ShowLandFormTable = value;
                RaisePropertyChanged("ShowLandFormTable");
                RaisePropertyChanged("HideLandFormTable");
            }
        }

        public bool HideLandFormTable
        {
            get { return !_ShowLandFormTable; }
            set
            {
                _ShowLandFormTable = !value;
                RaisePropertyChanged("ShowLandFormTable");
                RaisePropertyChanged("HideLandFormTable");
            }
        }

        #endregion Public Properties

        #region Constructor

        public CompanyLandFormsView_ViewModel()
        {
            LandFormSections = new BindingList<CompanyLandFormsSectionViewModel>();
            CompanyLandFormModsList = new BindingList<LandFormModHeadingViewModel>();
            Categories = new BindingList<CompanyLandFormsHeadingCategoryViewModel>();
        }

        #endregion Constructor

        #region Setup

        public void SetApp(CropRecordsApp app, Company company)
        {
            SetApp(app, company, null);
        }

        /// <summary>
        /// The order matters: App and company must be set before LoadData reads the company's
        /// tables, and the headings must exist before SetLandFormMod, which falls back to the first
        /// heading and searches the list for the one to select. A null landFormMod selects that
        /// first table, or hides the table area when the company has none.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, LandFormMod landFormMod)
        {
            this.App = app;
            this.company = company;
            HeaderText = String.Format("LandForms-{0}", company.CompanyName);
            CompanyName = company.CompanyName;

            SetupCategories();
            LoadData();

            SetLandFormMod(landFormMod);
        }

        /// <summary>
        /// Rebuilds the three heading categories from empty on every call, so the repeated calls
        /// from SetApp and SetLandFormMod never pile up duplicates.
        /// </summary>
        private void SetupCategories()
        {
            ViewModelBase_Manager.ClearBindingList(Categories);

            List<string> categoryNames = new List<string>()
            {
                "Landform Modificiations - Fertility",
                "Landform Modifications - Seed",
                "Landform Modifications - YieldGoals"
            };

            foreach (string categoryName in categoryNames)
            {
                CompanyLandFormsHeadingCategoryViewModel category = new CompanyLandFormsHeadingCategoryViewModel();
                category.SetData(categoryName, 10);
                Categories.Add(category);
            }
        }

        /// <summary>
        /// Replaces CompanyLandFormModsList with one heading per LandFormMod returned for the
        /// company; it does not change the selection.
        /// </summary>
        public void LoadData()
        {
            ViewModelBase_Manager.ClearBindingList(CompanyLandFormModsList);

            List<LandFormMod> dataModels = Company_Manager.CompanyLandForms(company);
            foreach (LandFormMod dataModel in dataModels)
            {
                LandFormModHeadingViewModel landFormModHeading = new LandFormModHeadingViewModel();
                landFormModHeading.SetData(dataModel);
                CompanyLandFormModsList.Add(landFormModHeading);
            }
        }

        #endregion Setup

        #region AddButton

        private ICommand addButtonCommand;

        public ICommand AddButtonCommand
        {
            get { return addButtonCommand ?? (addButtonCommand = new DelegateCommand(AddButtonAction)); }
        }

        /// <summary>
        /// The new table is saved with a default region and description and shown at once through
        /// SetLandFormMod; its entry in CompanyLandFormModsList comes only from the Create branch
        /// of On_LandFormMod_Event.
        /// </summary>
        public void AddButtonAction()
        {
            LandFormMod landFormMod = new LandFormMod(company.DBInfo);
            landFormMod.CompanyID = company.CompanyID;
            landFormMod.Region = "All Regions";
            landFormMod.Description = "New Landform table";
            landFormMod.Save();

            SetLandFormMod(landFormMod);
        }

        #endregion AddButton

        #region Save command

        public ICommand saveCommand;

        public ICommand SaveCommand
        {
            get { return saveCommand ?? (saveCommand = new DelegateCommand(SaveAction)); }
        }

        void SaveAction()
        {
        }

        #endregion Save command

        #region Delete Button

        public ICommand deleteCommand;

        public ICommand DeleteCommand
        {
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteButtonAction)); }
        }

        /// <summary>
        /// Yes deletes the selected table and passes null to SetLandFormMod, which then selects the
        /// first heading in CompanyLandFormModsList or hides the table area if the list is empty;
        /// No leaves everything unchanged.
        /// </summary>
        private void DeleteButtonAction()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this whole landform table?", "Confirm Delete", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                _SelectedLandFormMod.Delete();
                SetLandFormMod(null);
            }
        }

        #endregion Delete Button

        #region SetLandFormMod

        /// <summary>
        /// The record being edited and its modification table, which SetLandFormMod sets together;
        /// the Description and Region setters write to this record.
        /// </summary>
        private LandFormMod _SelectedLandFormMod;
        private CropRecordsClientDB.Models.VariableRate.LandFormModificationTable _SelectedLandFormModificationTable;

        private void SetLandFormMod(LandFormMod landFormMod)
        {
            SetupCategories();

            // A null argument falls back to the first heading, so with headings A and B,
            // SetLandFormMod(null) shows A; with no headings the page shows no table.
            if (landFormMod == null && CompanyLandFormModsList.Count > 0)
            {
                landFormMod = CompanyLandFormModsList[0].LandFormMod;
            }

            _SelectedLandFormMod = landFormMod;
            // Cleared first so that, when nothing is selected, no table from the previous record
            // stays referenced.
            _SelectedLandFormModificationTable = null; 

            ViewModelBase_Manager.ClearBindingList(LandFormSections);

            if (_SelectedLandFormMod != null)
            {
                ShowLandFormTable = true;
                // Backing fields are written instead of the properties, since the Description and
                // Region setters would compare against and save the record; the notices at the end
                // refresh the bindings.
                _Description = landFormMod.Description;
                _Category = landFormMod.Category;
                _Region = landFormMod.Region;
                _SelectedLandFormModificationTable = _SelectedLandFormMod.LandFormModificationTable;

                // Each of the four LandFormType lists becomes one section, in this order, and
                // every section gets the same record and modification table.
                List<LandFormType> topographyBasedTypes = LandFormType_Manager.TopographyBasedLandFormTypes();
                List<LandFormType> elevationBasedTypes = LandFormType_Manager.ElevationBasedLandFormTypes();
                List<LandFormType> problematicSoilTypes = LandFormType_Manager.ProblematicSoilsLandFormTypes();
                List<LandFormType> climaticRegionTypes = LandFormType_Manager.ClimaticRegionLandFormTypes();

                AddLandFormSection("Topography Based", landFormMod, _SelectedLandFormModificationTable, topographyBasedTypes);
                AddLandFormSection("Elevation Based", landFormMod, _SelectedLandFormModificationTable, elevationBasedTypes);
                AddLandFormSection("Problematic Soils", landFormMod, _SelectedLandFormModificationTable, problematicSoilTypes);
                AddLandFormSection("Climatic Region", landFormMod, _SelectedLandFormModificationTable, climaticRegionTypes);
            }
            else
            {
                ShowLandFormTable = false;
                _Description = "";
                _Category = "";
                _Region = "";
            }

            // Set SelectedLandFormModHeading
            if (landFormMod != null)
            {
                // When the current heading already points at this record's ID, the search is
                // skipped. Otherwise the loop keeps the last heading with a matching ID, and if
                // none matches the previous heading stays selected. The backing field is assigned,
                // not the property, because the property setter calls SetLandFormMod again and
                // would loop.
                bool isNotOnLand = true;
                if(selectedLandFormModHeading != null)
                {
                    isNotOnLand = selectedLandFormModHeading.LandFormMod.LandFormModID != landFormMod.LandFormModID;
                }
                if (isNotOnLand)
                {
                    foreach (LandFormModHeadingViewModel lfmh in CompanyLandFormModsList)
                    {
                        if (lfmh.LandFormMod.LandFormModID == landFormMod.LandFormModID)
                        {
                            selectedLandFormModHeading = lfmh;
                        }
                    }
                }
            }
            else
            {
                selectedLandFormModHeading = null;
            }

            // Raised last so bindings read the values set above in one consistent state, including
            // the heading chosen without going through its setter.
            OnPropertyChanged("Description");
            OnPropertyChanged("Category");
            OnPropertyChanged("Region");
            OnPropertyChanged("SelectedLandFormModHeading");
        }

        private void AddLandFormSection(string sectionName, LandFormMod landFormMod, CropRecordsClientDB.Models.VariableRate.LandFormModificationTable landFormModificationTable, List<LandFormType> landFormTypes)
        {
            CompanyLandFormsSectionViewModel viewModel = new CompanyLandFormsSectionViewModel();
            viewModel.SetData(sectionName, landFormMod, landFormModificationTable, landFormTypes);
            LandFormSections.Add(viewModel);
        }

        #endregion SetLandFormMod

        #region Notifications

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, LandFormMod_EventArgs>.AddHandler(App.crNotificationSource, "LandFormMod_Event", On_LandFormMod_Event);

            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, LandFormMod_EventArgs>.RemoveHandler(App.crNotificationSource, "LandFormMod_Event", On_LandFormMod_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_LandFormMod_Event(object Source, LandFormMod_EventArgs args)
        {
            // Notices for other companies' tables are ignored entirely.
            if (args.CompanyID == company.CompanyID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    LandFormModHeadingViewModel lfmVM = new LandFormModHeadingViewModel();
                    // The record is loaded by ID and added only if it is found in the database, so
                    // a notice for a missing ID adds no heading.
                    LandFormMod lfm = new LandFormMod(company.DBInfo, args.LandFormModID);
                    if (lfm.ExistsInDatabase)
                    {
                        lfmVM.SetData(lfm);
                        CompanyLandFormModsList.Add(lfmVM);
                    }
                    return;
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Only the headings are reloaded; the sections built for the selected table
                    // and the Description and Region fields are not rebuilt here.
                    foreach (LandFormModHeadingViewModel lfmH in CompanyLandFormModsList)
                    {
                        if (lfmH.LandFormMod.LandFormModID == args.LandFormModID)
                        {
                            lfmH.RefreshData();
                        }
                    }
                    return;
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Matches are collected first and removed afterwards, because removing from
                    // CompanyLandFormModsList inside the foreach over it would throw
                    // InvalidOperationException.
                    List<LandFormModHeadingViewModel> doomed = new List<LandFormModHeadingViewModel>();
                    foreach (LandFormModHeadingViewModel lfmH in CompanyLandFormModsList)
                    {
                        if (lfmH.LandFormMod.LandFormModID == args.LandFormModID)
                        {
                            doomed.Add(lfmH);
                        }
                    }
                    foreach (LandFormModHeadingViewModel lfmH in doomed)
                    {
                        CompanyLandFormModsList.Remove(lfmH);
                    }
                    return;
                }
            }
            return;
        }

        #endregion Notifications

        #region Dispose

        public override void Dispose()
        {
            // All three bound lists are emptied through the shared helper before base disposal.
            ViewModelBase_Manager.ClearBindingList(Categories);
            ViewModelBase_Manager.ClearBindingList(CompanyLandFormModsList);
            ViewModelBase_Manager.ClearBindingList(LandFormSections);
            base.Dispose();
        }

        #endregion Dispose
    }

    /// <summary>
    /// One entry in the list of a company's landform tables, holding the record and copies of its
    /// Category, Description and Region for display.
    /// </summary>
    public class LandFormModHeadingViewModel : ViewModelBase
    {
        LandFormMod landFormMod;

        /// <summary>
        /// Setting the record here does not refresh Category, Description or Region; SetData does
        /// that.
        /// </summary>
        public LandFormMod LandFormMod
        {
            get { return landFormMod; }
            set
            {
                landFormMod = value;
                OnPropertyChanged("LandFormMod");
            }
        }

        private string _Category = "";
        public String Category
        {
            get { return _Category; }
            set
            {
                _Category = value;
                RaisePropertyChanged("Category");
            }
        }

        private string _Description = "";
        public String Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                RaisePropertyChanged("Description");
            }
        }

        private string _Region = "";
        public string Region
        {
            get { return _Region; }
            set
            {
                _Region = value;
                RaisePropertyChanged("Region");
            }
        }

        /// <summary>
        /// Copies through the property setters, so each field raises its own change notice and
        /// bound headings update.
        /// </summary>
        public void SetData(LandFormMod landFormMod)
        {
            this.landFormMod = landFormMod;
            Category = landFormMod.Category;
            Description = landFormMod.Description;
            Region = landFormMod.Region;
        }

        /// <summary>
        /// Reloads the record from storage and copies its values again; it does nothing when no
        /// record has been set.
        /// </summary>
        public void RefreshData()
        {
            if (landFormMod != null)
            {
                landFormMod.Reload();
                SetData(landFormMod);
            }
        }
    }
}
