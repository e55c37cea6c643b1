/*
 * Lists every part category as an editable row, and lets the user add blank categories and delete
 * the checked ones. LoadData rebuilds PartCategoryList from the database. Each row calls
 * RefreshButtonIsEnabled whenever its selection changes, so ButtonIsEnabled is true only while
 * some row is checked. After SetApp has set App, SubscribeEvents listens for part category events,
 * and On_PartCategory_Event keeps the list in step: creations append a row, updates reload
 * matching rows, and deletions trigger a full reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.PartCategories;

[SRDITransient]
public class PartCategoriesView_ViewModel : ViewModelBase
{
    private CRDataContext _dataContext;
    private ICommand _addBtnPressed;
    private bool _buttonIsEnabled;
    public ICommand _deleteCommand;

    public PartCategoriesView_ViewModel(CRDataContext dataContext)
    {
        _dataContext = dataContext;

        PartCategoryList = new BindingList<PartCategoriesView_Row_ViewModel>();
    }

    public override System.Type WPFViewType() { return typeof(PartCategoriesView); }

    public BindingList<PartCategoriesView_Row_ViewModel> PartCategoryList { get; set; }

    public void SetApp(CropRecordsApp app)
    {
        App = app;
        HeaderText = "Part Categories";

        LoadData();
    }

    public void LoadData()
    {
        // Clearing first keeps repeated calls, such as the reload after a delete, from duplicating
        // rows.
        PartCategoryList.Clear();

        List<PartCategory> partCategoryList = Common.PartCategories(_dataContext.UserDBInfo);
        foreach (PartCategory partCategory in partCategoryList)
        {
            PartCategoriesView_Row_ViewModel thisViewModel = new();
            thisViewModel.PartCategoryLoadData(partCategory, this);
            PartCategoryList.Add(thisViewModel);
        }

        // Rebuilt rows start unselected, so this normally turns the delete button off; on an empty
        // list Any also returns false.
        RefreshButtonIsEnabled();
    }

    public ICommand AddBtnPressed
    {
        get { return _addBtnPressed ??= new DelegateCommand(AddPartCategory); }
    }

    /// <summary>
    /// Saves a new category without touching PartCategoryList; rows for new categories are appended
    /// by the Create branch of On_PartCategory_Event.
    /// </summary>
    public void AddPartCategory()
    {
        PartCategory q1 = new(_dataContext.UserDBInfo);
        // Current UTC ticks give each later addition a larger sort value than earlier ones.
        q1.SortOrder = DateTime.UtcNow.Ticks;
        q1.Save();
    }

    public bool ButtonIsEnabled
    {
        get { return _buttonIsEnabled; }
        set
        {
            _buttonIsEnabled = value;
            OnPropertyChanged("ButtonIsEnabled");
        }
    }

    public void RefreshButtonIsEnabled()
    {
        // Example: with three rows and one checked, Any returns true; unchecking that row makes
        // the button disabled again.
        ButtonIsEnabled = PartCategoryList.Any(p => p.IsSelected);
    }

    public ICommand DeleteCommand
    {
        get { return _deleteCommand ??= new DelegateCommand(DeleteCheckViewModel); }
    }

    private void DeleteCheckViewModel()
    {
        MessageBoxResult rv = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
        if (rv == MessageBoxResult.Yes)
        {
            // Selected rows are copied out first because LoadData below clears and rebuilds
            // PartCategoryList.
            List<PartCategoriesView_Row_ViewModel> selectedRows = new();
            foreach (PartCategoriesView_Row_ViewModel r in PartCategoryList)
            {
                if (r.IsSelected)
                    selectedRows.Add(r);
            }

            foreach (PartCategoriesView_Row_ViewModel r in selectedRows)
            {
                // Categories are fetched again for each selected row and matched by ID; the break
                // stops at the first match, so one record is deleted per row.
                List<PartCategory> partCategoryList = Common.PartCategories(_dataContext.UserDBInfo);
                foreach (PartCategory partCategory in partCategoryList)
                {
                    if (r.PartCategoryID == partCategory.PartCategoryID)
                    {
                        partCategory.Delete();
                        break;
                    }
                }
            }
            // A full reload drops the deleted rows and resets selection, which also refreshes
            // ButtonIsEnabled.
            LoadData();
        }
    }

    public override void SubscribeEvents()
    {
        // The flag check keeps the handler from being registered twice. The weak event manager
        // does not let the event source keep this view model alive.
        if (SubscribedToEvents == false)
        {
            WeakEventManager<CREventSource, PartCategory_EventArgs>.AddHandler(App.crNotificationSource, "PartCategory_Event", On_PartCategory_Event);
        }
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents == true)
        {
            WeakEventManager<CREventSource, PartCategory_EventArgs>.RemoveHandler(App.crNotificationSource, "PartCategory_Event", On_PartCategory_Event);
        }
        base.UnsubscribeEvents();
    }

    public void On_PartCategory_Event(object Source, PartCategory_EventArgs args)
    {
        // Events are ignored until a user database is available, because every branch loads data
        // through it.
        if (_dataContext.UserDBInfo == null)
            return;

        switch (args.EventTypeVerb)
        {
            case CREventTypeVerb.Create:
                // The record is loaded fresh by ID, and obsolete entries are not shown.
                PartCategory newTableEntry = new(_dataContext.UserDBInfo, args.PartCategoryID);
                if (!newTableEntry.Obsolete)
                {
                    PartCategoriesView_Row_ViewModel newViewModel = new();
                    newViewModel.PartCategoryLoadData(newTableEntry, this);
                    PartCategoryList.Add(newViewModel);
                }
                break;
            case CREventTypeVerb.Update:
                PartCategory existingTableEntry = new(_dataContext.UserDBInfo, args.PartCategoryID);
                foreach (PartCategoriesView_Row_ViewModel thisViewModel in PartCategoryList)
                {
                    if (thisViewModel.PartCategoryID == args.PartCategoryID)
                    {
                        // PartCategoryLoadData sets the row's fields directly, so this reload does
                        // not go through the Category setter and does not trigger another save.
                        thisViewModel.PartCategoryLoadData(existingTableEntry, this);
                    }
                }
                break;
            case CREventTypeVerb.Destroy:
                // Deleted records are dropped by rebuilding the whole list instead of removing a
                // single row.
                LoadData();
                break;
            default:
                break;
        }
    }

    public override void Dispose()
    {
        // Rows are released through the shared manager before the base cleanup runs.
        ViewModelBase_Manager.ClearBindingList<PartCategoriesView_Row_ViewModel>(PartCategoryList);

        base.Dispose();
    }
}
