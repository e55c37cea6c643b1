/*
 * Keeps a bindable list of inoculant rows for the current user's database in step with data
 * notifications. SetApp stores the app, loads every inoculant from Inoculant_Manager into a row
 * and sets the header. The Add command only saves a new record, and its row is added when the
 * Create notification arrives. Destroy notifications remove matching rows, and Update
 * notifications change nothing here. SubscribeEvents reads App.crNotificationSource, so App must
 * be set first, and Dispose clears the list through ViewModelBase_Manager.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.InoculantsEditor;

[SRDITransient]
public class Inoculants_Editor_ViewModel : ViewModelBase
{
    // ******************************************************************
    // Constructor/contructor helper methods
    // ******************************************************************
    public Inoculants_Editor_ViewModel(CRDataContext dataContext)
    {
        // UserDBInfo is read from this context on every load, add and Create event.
        glh = dataContext;
        AllInoculants = [];
    }

    /// <summary>
    /// Returns the view type that pairs with this view model.
    /// </summary>
    public override Type WPFViewType()
    {
        return typeof(Inoculants_Editor_View);
    }

    private readonly CRDataContext glh;

    // ******************************************************************
    // properties (backings stores, event handlers, ...)
    // ******************************************************************

    public BindingList<Inoculants_Editor_Row_ViewModel> AllInoculants { get; set; }

    // ------------------------------------------------------------------ 

    public void SetApp(CropRecordsApp app)
    {
        App = app;
        // Runs after App is set, because LoadData passes App to every row.
        LoadData();
        HeaderText = "Inoculants";
    }

    // ------------------------------------------------------------------ 

    public void LoadData()
    {
        // Clearing first keeps a repeated load from duplicating rows.
        AllInoculants.Clear();
        var DM_inoculants = Inoculant_Manager.Inoculants(glh.UserDBInfo);
        foreach (var DM_inoculant in DM_inoculants)
        {
            var vm_inoculant = new Inoculants_Editor_Row_ViewModel();
            // SetInoculant has to run before the row is bound, because its setters dereference the
            // record.
            vm_inoculant.SetInoculant(DM_inoculant, App);
            AllInoculants.Add(vm_inoculant);
        }
    }

    // ------------------------------------------------------------------ 

    // Adds a Inoculants
    private ICommand? addCommand;
    public ICommand AddCommand
    {
        get { return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand)); }
    }

    private void AddButtonCommand()
    {
        var new_Inoculant = new Inoculant(glh.UserDBInfo);
        // Adding a row here as well would give two rows for one record once the Create handler
        // runs.
        new_Inoculant.Save();
        // new_Inoculant is pushed to the list via the Inoculant_Event()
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
            // A weak handler lets this view model be collected even if the notification source
            // outlives it.
            WeakEventManager<CREventSource, Inoculant_EventArgs>.AddHandler(App.crNotificationSource,
                                       "Inoculant_Event", On_Inoculant_Event);
        }

        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            WeakEventManager<CREventSource, Inoculant_EventArgs>.RemoveHandler(App.crNotificationSource,
                                       "Inoculant_Event", On_Inoculant_Event);
        }

        base.UnsubscribeEvents();
    }
    // ------------------------------------------------------------------ 

    public void On_Inoculant_Event(object? Source, Inoculant_EventArgs args)
    {
        switch (args.EventTypeVerb)
        {
            case CREventTypeVerb.Create:
                // The record is loaded afresh by the ID carried in the event arguments.
                var inoculant = new Inoculant(glh.UserDBInfo, args.InoculantID);
                var vm = new Inoculants_Editor_Row_ViewModel();
                vm.SetInoculant(inoculant, App);
                AllInoculants.Add(vm);
                break;
            // Updates are ignored, so rows keep the values they had when they were loaded.
            case CREventTypeVerb.Update:
                break;
            case CREventTypeVerb.Destroy:
                RemoveInoculantFromList(args.InoculantID);
                break;
        }
    }

    // ------------------------------------------------------------------ 

    private void RemoveInoculantFromList(Guid inoculantID )
    {
        // Matches are collected first and removed afterward, because removing from the BindingList
        // inside the foreach would break its enumeration; every row with the ID is removed.
        var toDelete = new List<Inoculants_Editor_Row_ViewModel>();
        foreach (var row in AllInoculants)
        {
            if (row.InoculantID == inoculantID)
            {
                toDelete.Add(row);
            }
        }

        foreach (var vm in toDelete)
        {
            AllInoculants.Remove(vm);
        }
    }
    
    // ------------------------------------------------------------------ 

    // Destructor

    public override void Dispose()
    {
        // The list is cleared before the base dispose runs.
        ViewModelBase_Manager.ClearBindingList(AllInoculants);
        base.Dispose();
    }
}
