/*
 * Lists a company's crop health records as selectable rows and lets the user add, reorder and
 * delete them. LoadData rebuilds every row from Company_Manager.CompanyCropHealths, which discards
 * row selection, so the move commands remember the moved rows and reselect them by ID after
 * reloading. Reordering swaps SortOrder values between neighbouring stored records and saves both.
 * Crop health events for this company also trigger a full reload, and ButtonIsEnabled follows
 * whether any row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsCore;

namespace DalbeZo.Views.UserView.CompanyCropHealths
{
    [SRDITransient]
    public class CompanyCropHealthsView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(CompanyCropHealthsView);
        }

        private string companyName = "";
        public string CompanyName
        {
            get { return companyName; }
        }

        public BindingList<CompanyCropHealthsView_Row_ViewModel> CompanyCropHealthList { get; set; } = new BindingList<CompanyCropHealthsView_Row_ViewModel>();

        private Company company;

        /// <summary>
        /// Must run before any command or event handler, because they all use company; it sets the
        /// header and loads the rows.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;
            this.company = company;
            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            HeaderText = $"Crop Healths - {company.CompanyName}"; 
            LoadData(); 
        }

        public void LoadData()
        {
            // The old rows are dropped, so any selection is lost; callers that must keep a
            // selection reselect afterwards.
            CompanyCropHealthList.Clear();
            foreach (CompanyCropHealth companyCropHealth in Company_Manager.CompanyCropHealths(company))
            {
                CompanyCropHealthsView_Row_ViewModel viewModel = new CompanyCropHealthsView_Row_ViewModel();
                viewModel.CompanyCropHealthLoadData(companyCropHealth, this);
                CompanyCropHealthList.Add(viewModel);
            }
            // The new rows start unselected, so this normally turns ButtonIsEnabled off.
            RefreshButtonIsEnabled(); 
        }

        //Add Button
        private ICommand addBtnPressed;
        public ICommand AddBtnPressed
		{
            get
            {
                return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddCompanyCropHealth));
            }
        }

        /// <summary>
        /// Creates and saves an empty record for the company without reloading the list;
        /// On_CompanyCropHealth_Event rebuilds the rows when a Create event for this company
        /// arrives.
        /// </summary>
        public void AddCompanyCropHealth()
        {
            CompanyCropHealthsView_Row_ViewModel viewModel = new CompanyCropHealthsView_Row_ViewModel();
            CompanyCropHealth newComanyCropHealth = new CompanyCropHealth(company.DBInfo)
            {
                CompanyID = company.CompanyID
            };
            newComanyCropHealth.Save();
        }
        
        //Button is Enable
        private bool buttonIsEnabled;
        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        public void RefreshButtonIsEnabled()
        {
            // True when at least one row is selected; the row's IsSelected setter calls this on
            // every change.
            ButtonIsEnabled = CompanyCropHealthList.Any (p => p.IsSelected);
        }
                
        //Move Up Button
        private ICommand moveUpCommand;
        public ICommand MoveUpCommand
		{
            get
            {
                return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }

        /// <summary>
        /// Moves each selected row up one place. If the first row is selected, nothing moves at
        /// all.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool changed = false;
            CompanyCropHealthsView_Row_ViewModel lastViewModel = null;
            List<CompanyCropHealthsView_Row_ViewModel> moveViewModels = new List<CompanyCropHealthsView_Row_ViewModel>();
            CompanyCropHealth lastCompanyCropHealth = null;

            // Walks the rows from top to bottom. lastViewModel is null only at the first row, so a
            // selected first row stops the scan with changed still false.
            foreach (CompanyCropHealthsView_Row_ViewModel viewModel in CompanyCropHealthList)
            {
                if (viewModel.IsSelected == true)
                {
                    if (lastViewModel == null)
                    {
                        break;
                    }
                    else
                    {
                        changed = true;
                        moveViewModels.Add(viewModel);
                    }
                }
                lastViewModel = viewModel;
            }

            if (changed == true)
            {
                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in moveViewModels)
                {
                    lastCompanyCropHealth = null;
                    // The records are fetched again for each moved row, so every swap sees the
                    // sort orders saved by the swap before it. A record is matched by the row's
                    // loaded SortOrder and swapped with the record just before it in the returned
                    // sequence. Example with records returned in SortOrder order A=1, B=2, C=3,
                    // and B and C selected: B swaps with A, giving B=1 and A=2; then C (3) swaps
                    // with A (2), giving the order B, C, A.
                    foreach (CompanyCropHealth companyCropHealth in Company_Manager.CompanyCropHealths(company))
                    {
                        if (viewModel.CompanyCropHealth.SortOrder == companyCropHealth.SortOrder)
                        {
                            if (lastCompanyCropHealth == null)
                            {
                                // The matching record is the first one in the sequence, so there
                                // is nothing before it to swap with.
                                break;
                            }
                            else
                            {
                                long lastSortOrder = lastCompanyCropHealth.SortOrder;
                                long currentSortOrder = companyCropHealth.SortOrder;
                                companyCropHealth.SortOrder = lastSortOrder;
                                lastCompanyCropHealth.SortOrder = currentSortOrder;
                                companyCropHealth.Save();
                                lastCompanyCropHealth.Save();
                                break;
                            }
                        }
                        lastCompanyCropHealth = companyCropHealth;
                    }
                }

                // Rebuilds the rows in the new order. moveViewModels still holds the old row
                // objects, and their IDs are used to reselect the new rows.
                LoadData();

                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in moveViewModels)
                {
                    foreach (CompanyCropHealthsView_Row_ViewModel outViewModel in CompanyCropHealthList)
                    {
                        if (viewModel.CompanyCropHealth.CompanyCropHealthID == outViewModel.CompanyCropHealth.CompanyCropHealthID)
                        {
                            // Each assignment also calls RefreshButtonIsEnabled through the row's
                            // setter.
                            outViewModel.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled(); 
        }

        //Move Down Button
        private ICommand moveDownCommand;
        public ICommand MoveDownCommand
		{
            get
            {
                return moveDownCommand ?? (moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// Mirror of MoveUpCheckViewModel: moves each selected row down one place, and nothing
        /// moves if the last row is selected.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool changed = false;
            CompanyCropHealthsView_Row_ViewModel lastViewModel = null;
            List<CompanyCropHealthsView_Row_ViewModel> moveViewModels = new List<CompanyCropHealthsView_Row_ViewModel>();
            CompanyCropHealth lastCompanyCropHealth = null;

            // LINQ's Reverse walks the rows from bottom to top, so lastViewModel is the row below
            // the current one.
            foreach (CompanyCropHealthsView_Row_ViewModel viewModel in CompanyCropHealthList.Reverse())
            {
                if (viewModel.IsSelected == true)
                {
                    if (lastViewModel == null)
                    {
                        break;
                    }
                    else
                    {
                        changed = true;
                        moveViewModels.Add(viewModel);
                    }
                }
                lastViewModel = viewModel;
            }

            if (changed == true)
            {
                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in moveViewModels)
                {
                    lastCompanyCropHealth = null;
                    // AsEnumerable makes this LINQ's Reverse, which yields a reversed sequence
                    // without reordering the fetched records; each swap is therefore with the
                    // record that follows in the original sequence.
                    foreach (CompanyCropHealth companyCropHealth in Company_Manager.CompanyCropHealths(company).AsEnumerable().Reverse())
                    {
                        if (viewModel.CompanyCropHealth.SortOrder == companyCropHealth.SortOrder)
                        {
                            if (lastCompanyCropHealth == null)
                            {
                                break;
                            }
                            else
                            {
                                long lastSortOrder = lastCompanyCropHealth.SortOrder;
                                long currentSortOrder = companyCropHealth.SortOrder;
                                companyCropHealth.SortOrder = lastSortOrder;
                                lastCompanyCropHealth.SortOrder = currentSortOrder;
                                companyCropHealth.Save();
                                lastCompanyCropHealth.Save();
                                break;
                            }
                        }
                        lastCompanyCropHealth = companyCropHealth;
                    }
                }

                LoadData();

                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in moveViewModels)
                {
                    foreach (CompanyCropHealthsView_Row_ViewModel outViewModel in CompanyCropHealthList.Reverse())
                    {
                        if (viewModel.CompanyCropHealth.CompanyCropHealthID == outViewModel.CompanyCropHealth.CompanyCropHealthID)
                        {
                            outViewModel.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        //Delete Button
        public ICommand deleteCommand;
        public ICommand DeleteCommand
		{
            get
            {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }
        /// <summary>
        /// Asks for confirmation, then deletes the stored record of each selected row by matching
        /// its ID against a fresh fetch.
        /// </summary>
        private void DeleteCheckViewModel()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                List<CompanyCropHealthsView_Row_ViewModel> deleteViewModels = new List<CompanyCropHealthsView_Row_ViewModel>();
                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in CompanyCropHealthList.Reverse())
                {
                    if (viewModel.IsSelected == true)
                    {
                        deleteViewModels.Add(viewModel);
                    }
                }

                foreach (CompanyCropHealthsView_Row_ViewModel viewModel in deleteViewModels)
                {
                    // The records are fetched again for each row, and the break stops after the
                    // first record with a matching ID.
                    foreach (CompanyCropHealth companyCropHealth in Company_Manager.CompanyCropHealths(company))
                    {
                        if (viewModel.CompanyCropHealthID == companyCropHealth.CompanyCropHealthID)
                        {
                            companyCropHealth.Delete();
                            break;
                        }
                    }
                }
                // The reload also turns ButtonIsEnabled off, because no row stays selected.
                LoadData();
            }
        }

        /// <summary>
        /// The SubscribedToEvents check stops a repeated call from registering the handler a second
        /// time. WeakEventManager holds the handler weakly, so the notification source alone does
        /// not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, CompanyCropHealth_EventArgs>.AddHandler(App.crNotificationSource, "CompanyCropHealth_Event", On_CompanyCropHealth_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the handler only while it is registered, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, CompanyCropHealth_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyCropHealth_Event", On_CompanyCropHealth_Event);
            }
            base.UnsubscribeEvents();
        }


        /// <summary>
        /// Ignores events for other companies and any verb other than Create, Update or Destroy.
        /// Each handled verb reloads the company and rebuilds the rows, which clears the selection.
        /// </summary>
        public void On_CompanyCropHealth_Event(Object Source, CompanyCropHealth_EventArgs args)
        {
            if (company != null && company.CompanyID == args.CompanyID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    company.Reload();
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    company.Reload();
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    company.Reload();
                    LoadData();
                }
            }
        }

        public override void Dispose()
        {
            // Releases the rows through ViewModelBase_Manager before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList(CompanyCropHealthList);
            base.Dispose();
        }
    }
}
