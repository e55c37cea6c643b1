/*
 * Manages an ordered, checkable list of insecticide groups for the current user's database.
 * LoadData rebuilds every row from Common.InsecticideGroups, gives each row this view model as its
 * parent, and recomputes ButtonIsEnabled. The move and delete commands act on the checked rows
 * through the data layer and then reload. After a move, the checks are put back by matching IDs on
 * the new rows. Add only saves a new record, and any Create, Update or Destroy notification
 * reloads the whole list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.InsecticideGroups;

[SRDITransient]
public class InsecticideGroupsView_ViewModel : ViewModelBase
{
    // ******************************************************************
    // Constructor/contructor helper methods
    // ******************************************************************

    public InsecticideGroupsView_ViewModel(CRDataContext dataContext)
    {
        glh = dataContext;
        InsecticideGroupList = [];
    }

    /// <summary>
    /// Returns the view type that pairs with this view model.
    /// </summary>
    public override Type WPFViewType() => typeof(InsecticideGroupsView);

    // ******************************************************************
    // Private DataMembers
    // ******************************************************************

    private readonly CRDataContext glh;

    // ******************************************************************
    // properties (backing stores and event handlers)
    // ******************************************************************

    public BindingList<InsecticideGroupsView_Row_ViewModel> InsecticideGroupList { get; set; }

    public void SetApp(CropRecordsApp app)
    {
        App = app;
        HeaderText = "Insecticide Groups";
        LoadData();
    }

    public void LoadData()
    {
        // A rebuild replaces every row object, so code that needs rows from before a reload must
        // match them by ID.
        InsecticideGroupList.Clear();
        foreach (var insecticideGroup in Common.InsecticideGroups(glh.UserDBInfo))
        {
            var i_vm = new InsecticideGroupsView_Row_ViewModel();
            // Passing this lets each row call back into the parent.
            i_vm.InsecticideGroupLoadData(insecticideGroup, this);
            InsecticideGroupList.Add(i_vm);
        }

        // Recomputed after every rebuild, since the checked state belongs to the replaced rows.
        RefreshButtonIsEnabled();
    }

    private ICommand? addBtnPressed;

    public ICommand AddBtnPressed
    {
        get { return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddInsecticideGroup)); }
    }

    public void AddInsecticideGroup()
    {
        // This row is never shown or added; it only supplies its default InsecticideGroupName for
        // the new record.
        var new_vm = new InsecticideGroupsView_Row_ViewModel();
        // SortOrder comes from DateTime.UtcNow.Ticks, so a group added later gets a larger value
        // than one added earlier. The list itself is refreshed by the Create notification handler.
        var insecticideGroup = new InsecticideGroup(glh.UserDBInfo)
        {
            SortOrder = DateTime.UtcNow.Ticks, InsecticideGroupName = new_vm.InsecticideGroupName
        };
        insecticideGroup.Save();
    }

    private bool buttonIsEnabled;

    public bool ButtonIsEnabled
    {
        get
        {
            return buttonIsEnabled;
        }
        set
        {
            buttonIsEnabled = value;
            OnPropertyChanged("ButtonIsEnabled");
        }
    }

    public void RefreshButtonIsEnabled()
    {
        // True when at least one row is checked; an empty list gives false.
        ButtonIsEnabled = InsecticideGroupList.Any(p => p.IsSelected);
    }

    private ICommand? moveUpCommand;

    public ICommand MoveUpCommand
    {
        get { return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel)); }
    }

    /// <summary>
    /// Walks the rows from the top and collects every checked row. If the top row is checked,
    /// nothing moves. Example: with rows A, B, C and B and C checked, drag_these becomes [B, C];
    /// with A and C checked, the loop stops at A and nothing is collected.
    /// </summary>
    private void MoveUpCheckViewModel()
    {
        // Ends up true exactly when drag_these holds at least one row.
        var bers_coming_down = false;
        InsecticideGroupsView_Row_ViewModel? insecticideGroupAbove = null;
        var drag_these = new System.Collections.Generic.List<InsecticideGroupsView_Row_ViewModel>();
        foreach (var insecticideGroup in InsecticideGroupList)
        {
            // look for a check, move all checked things up
            if (insecticideGroup.IsSelected)
            {
                // if we are the first ber, nothing to be done
                if (insecticideGroupAbove == null)
                {
                    // Breaking here also skips any checked rows further down, so a checked top row
                    // blocks the whole move.
                    break;
                }

                bers_coming_down = true;
                drag_these.Add(insecticideGroup);
            }

            // Tracks the previous row whether or not it was checked; it is used only as a 'not
            // first' marker.
            insecticideGroupAbove = insecticideGroup;
        }

        // now do the dragging
        if (bers_coming_down)
        {
            // Rows are moved one at a time in top-to-bottom order, each through a group object
            // loaded afresh by its ID.
            foreach (var insecticideGroup in drag_these)
            {
                var id = insecticideGroup.InsecticideGroup.InsecticideGroupID;
                InsecticideGroup_Manager.MoveUp(new InsecticideGroup(glh.UserDBInfo, id));
            }

            // Reloads to show the new order; the old row objects in drag_these are kept only for
            // their IDs.
            LoadData();

            foreach (var insecticideGroup in drag_these)
            {
                foreach (var row in InsecticideGroupList)
                {
                    // select the draged stuff
                    if (insecticideGroup.InsecticideGroup.InsecticideGroupID == row.InsecticideGroup.InsecticideGroupID)
                    {
                        // Restores the check on the new row; each IsSelected set also triggers the
                        // parent's button refresh.
                        row.IsSelected = true;
                    }
                }
            }
        }

        // Runs even when nothing moved, so the button state always matches the current checks.
        RefreshButtonIsEnabled();
    }

    private ICommand? moveDownCommand;

    public ICommand MoveDownCommand
    {
        get { return moveDownCommand ?? (moveDownCommand = new DelegateCommand(MoveDownCheckViewModel)); }
    }

    /// <summary>
    /// Mirror of the move-up logic, walking from the bottom: a checked bottom row stops the loop,
    /// and drag_these is built bottom-first, so the lowest checked row moves first.
    /// </summary>
    private void MoveDownCheckViewModel()
    {
        var bers_going_up = false;
        InsecticideGroupsView_Row_ViewModel? insecticideGroupBelow = null;
        var drag_these = new System.Collections.Generic.List<InsecticideGroupsView_Row_ViewModel>();
        // Enumerable.Reverse yields the rows in reverse order without reordering the bound list
        // itself.
        foreach (var insecticideGroup in InsecticideGroupList.Reverse())
        {
            // look for a check, move all checked things down
            if (insecticideGroup.IsSelected)
            {
                // if we are the last ber, nothing to be done
                if (insecticideGroupBelow == null)
                {
                    break;
                }

                bers_going_up = true;
                drag_these.Add(insecticideGroup);
            }

            insecticideGroupBelow = insecticideGroup;
        }

        // now do the dragging
        if (bers_going_up)
        {
            foreach (var insecticideGroup in drag_these)
            {
                var id = insecticideGroup.InsecticideGroup.InsecticideGroupID;
                InsecticideGroup_Manager.MoveDown(new InsecticideGroup(glh.UserDBInfo, id));
            }

            LoadData();

            foreach (var insecticideGroup in drag_these)
            {
                // Scanning in reverse does not change which rows match; every row with the ID is
                // checked.
                foreach (var row in InsecticideGroupList.Reverse())
                {
                    // select the dragged stuff
                    if (insecticideGroup.InsecticideGroup.InsecticideGroupID == row.InsecticideGroup.InsecticideGroupID)
                    {
                        row.IsSelected = true;
                    }
                }
            }
        }

        RefreshButtonIsEnabled();
    }

    // delete insecticideGroup pressed
    public ICommand? deleteCommand;

    public ICommand DeleteCommand
    {
        get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel)); }
    }

    /// <summary>
    /// After a Yes, every checked row is collected, then each one's group is found among all groups
    /// for the user and deleted. With nothing checked, only the reload runs.
    /// </summary>
    private void DeleteCheckViewModel()
    {
        // are you sure?
        var result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation",
                                     MessageBoxButton.YesNo);
        if (result == MessageBoxResult.Yes)
        {
            var delete_these = new System.Collections.Generic.List<InsecticideGroupsView_Row_ViewModel>();
            foreach (var insecticideGroup in InsecticideGroupList)
            {
                if (insecticideGroup.IsSelected)
                {
                    delete_these.Add(insecticideGroup);
                }
            }

            foreach (var vm in delete_these)
            {
                // The group list is fetched again for each checked row, and the group is found by
                // ID rather than through the row's own object.
                foreach (var insecticideGroup in Common.InsecticideGroups(glh.UserDBInfo))
                {
                    if (vm.InsecticideGroupID == insecticideGroup.InsecticideGroupID)
                    {
                        insecticideGroup.Delete();
                        // Stops at the first match, since each ID names one group.
                        break;
                    }
                }
            }

            // Rebuilds the list from the database after the deletions.
            LoadData();
        }
    }

    // ******************************************************************
    // Event Subscriptions
    // ******************************************************************

    public override void SubscribeEvents()
    {
        // The flag check keeps repeated calls from registering the handler twice; the base method
        // is called either way.
        if (SubscribedToEvents == false)
        {
            WeakEventManager<CREventSource, InsecticideGroup_EventArgs>.AddHandler(App.crNotificationSource,
                                                                                 "InsecticideGroup_Event",
                                                                                 On_InsecticideGroup_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, InsecticideGroup_EventArgs>.RemoveHandler(App.crNotificationSource,
                                                                                    "InsecticideGroup_Event",
                                                                                    On_InsecticideGroup_Event);
        }

        base.UnsubscribeEvents();
    }

    // ******************************************************************

    public void On_InsecticideGroup_Event(object? Source, InsecticideGroup_EventArgs args)
    {
        // Notifications are ignored while no user database info is set.
        if (glh.UserDBInfo != null)
        {
            // All three verbs rebuild the list the same way; any other verb is ignored.
            switch (args.EventTypeVerb)
            {
                case CREventTypeVerb.Create:
                    LoadData();
                    break;
                case CREventTypeVerb.Update:
                    LoadData();
                    break;
                case CREventTypeVerb.Destroy:
                    LoadData();
                    break;
            }
        }
    }

    // ******************************************************************
    // Destructor
    // ******************************************************************

    public override void Dispose()
    {
        // The list is cleared before the base dispose runs.
        ViewModelBase_Manager.ClearBindingList(InsecticideGroupList);
        base.Dispose();
    }
}
