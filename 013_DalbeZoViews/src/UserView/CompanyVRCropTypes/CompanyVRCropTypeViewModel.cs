/*
 * Shows one company's variable-rate crop types as editable rows and writes each edit straight back
 * to the stored record. SetApp must run first: it stores the app and company, sets the header and
 * fills the list through LoadData. Adding a row saves a new record and appends its row directly,
 * while the notification handler acts only on Destroy events for the same company and drops rows
 * with the matching ID. Each row view model keeps a reference to its CompanyVRCropType, compares
 * incoming values with it and calls Save only when a value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;

namespace DalbeZo.Views.UserView.CompanyVRCropTypes;

#region // VM
[SRDITransient]
public class CompanyVRCropTypeViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field for CompanyName; it stays empty until SetApp copies the company's name.
    /// </summary>
    string companyname = "";

    /// <summary>
    /// The list bound to the view: LoadData rebuilds it, AddCompanyVRCropTypeInfo appends to it,
    /// and Destroy events remove from it.
    /// </summary>
    public BindingList<CompanyVRCropTypeView_Row_ViewModel> CompanyVRCropTypeList { get; set; } = new();

    #region // Properties
    public override Type WPFViewType()
    {
        return typeof(CompanyVRCropTypeView);
    }
    public string CompanyName
    {
        get { return companyname; }
        set
        {
            companyname = value;
            RaisePropertyChanged("CompanyName");
        }
    }
    #endregion

    public CompanyVRCropTypeViewModel()
    {
    }

    #region // Select Company
    /// <summary>
    /// Set only by SetApp; LoadData, AddCompanyVRCropTypeInfo and the event handler all dereference
    /// it, so SetApp has to be called before any of them.
    /// </summary>
    Company company;


    /// <summary>
    /// App is assigned before LoadData runs, and the header is built from the company name, e.g.
    /// "Default Seed Rates - North" for a company named North.
    /// </summary>
    public void SetApp(CropRecordsApp app, Company company)
    {
        this.App = app;
        this.company = company;

        CompanyName = company.CompanyName;
        HeaderText = string.Format("Default Seed Rates - {0}", company.CompanyName);

        LoadData();
    }

    /// <summary>
    /// Clearing first means a repeated call replaces the rows instead of duplicating them; one row
    /// is built per record returned for the company.
    /// </summary>
    public void LoadData()
    {
        CompanyVRCropTypeList.Clear();

        foreach (CompanyVRCropType comVRCropType in Company_Manager.CompanyVRCropTypes(company))
        {
            var newRow = new CompanyVRCropTypeView_Row_ViewModel();
            newRow.CompanyVRCropTypeLoadData(comVRCropType);
            CompanyVRCropTypeList.Add(newRow);
        }
    }

    private ICommand addBtnPressed;
    public ICommand AddBtnPressed
    {
        get
        {
            // The command is created on first read and cached, so the binding always gets the same
            // instance.
            return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddCompanyVRCropTypeInfo));
        }
    }

    /// <summary>
    /// The record is saved before its row is loaded, so the row wraps a stored record; the row is
    /// appended here because the event handler ignores Create events and would never add it.
    /// </summary>
    public void AddCompanyVRCropTypeInfo()
    {

        CompanyVRCropTypeView_Row_ViewModel newRow = new CompanyVRCropTypeView_Row_ViewModel();

        CompanyVRCropType cVRCT = new CompanyVRCropType(company.DBInfo);
        cVRCT.CompanyID = company.CompanyID;

        // New records start in lbs/acre, the same unit CompanyVRCropTypeLoadData substitutes when
        // a stored unit is empty.
        cVRCT.ZoneRateUnit = "lbs/acre";

        cVRCT.Save();

        newRow.CompanyVRCropTypeLoadData(cVRCT);

        CompanyVRCropTypeList.Add(newRow);
    }

    #endregion
    #region // Event
    #region // Subscribe/Unsubscribe

    /// <summary>
    /// The SubscribedToEvents check stops the handler from being added a second time while already
    /// subscribed; WeakEventManager keeps the notification source from holding this view model
    /// alive.
    /// </summary>
    public override void SubscribeEvents()
    {
        if (!SubscribedToEvents)
        {
            // Populate Subscriber events
            WeakEventManager<CREventSource, CompanyVRCropType_EventArgs>.AddHandler(App.crNotificationSource,
            "CompanyVRCropType_Event", On_CompanyVRCropType_Event);
        }

        base.SubscribeEvents();
    }
    public override void UnsubscribeEvents()
    {
        if (SubscribedToEvents)
        {
            // Populate Subscriber events
            WeakEventManager<CREventSource, CompanyVRCropType_EventArgs>.RemoveHandler(App.crNotificationSource,
            "CompanyVRCropType_Event", On_CompanyVRCropType_Event);
        }

        base.UnsubscribeEvents();
    }
    #endregion
    #region // Event Handlers
    /// Event Handlers

    public void On_CompanyVRCropType_Event(Object Source, CompanyVRCropType_EventArgs args)
    {
        // Events for other companies are ignored, and so are Update and Create. For Destroy,
        // matches are collected first and removed afterwards, because removing from a BindingList
        // while enumerating it throws InvalidOperationException.
        if (args.CompanyID == company.CompanyID)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Update) return;
            if (args.EventTypeVerb == CREventTypeVerb.Create) return;

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                //  Deleting from device
                List<CompanyVRCropTypeView_Row_ViewModel> toDelete = new List<CompanyVRCropTypeView_Row_ViewModel>();
                foreach (var row in CompanyVRCropTypeList)
                {
                    if (row.CompanyVRCropTypeID == args.CompanyVRCropTypeID)
                    {
                        toDelete.Add(row);
                    }
                }

                foreach (var row in toDelete)
                {
                    CompanyVRCropTypeList.Remove(row);
                }
            }
        }
    }

    #endregion
    #region // Disposal

    #region // Dispose
    override public void Dispose()
    {
        // Empties the row list before the base disposal runs.
        ViewModelBase_Manager.ClearBindingList(CompanyVRCropTypeList);

        base.Dispose();
    }
    #endregion
    #endregion
    #endregion
}
#endregion

#region // Row ViewModel
public class CompanyVRCropTypeView_Row_ViewModel : ViewModelBase
{
    /// <summary>
    /// Stays Guid.Empty until CompanyVRCropTypeLoadData runs; the parent's Destroy handler matches
    /// rows by this value.
    /// </summary>
    public Guid CompanyVRCropTypeID = Guid.Empty;
    /// <summary>
    /// Must be set through CompanyVRCropTypeLoadData before VRCropType or DefaultRate is assigned,
    /// because both setters dereference it.
    /// </summary>
    public CompanyVRCropType companyVRCropType;
    string vrCropType;
    string defaultRate = "";
    string zoneRateUnit;

    public CompanyVRCropTypeView_Row_ViewModel()
    {
    }

    #region // Properties
    public string VRCropType
    {
        get { return vrCropType; }
        set
        {
            vrCropType = value;
            OnPropertyChanged("VRCropType");
            // A save happens only when the value differs from the record, so re-assigning the
            // loaded value during CompanyVRCropTypeLoadData does not trigger a write.
            if (companyVRCropType.VRCropType != vrCropType)
            {
                companyVRCropType.VRCropType = vrCropType;
                companyVRCropType.Save();
            }

        }
    }
    public string DefaultRate
    {
        get { return defaultRate; }
        set
        {
            defaultRate = value;
            OnPropertyChanged("DefaultRate");

            // The text is always kept for display, but the record is written only when it parses
            // and differs: "12.5" saves 12.5, while "", "-" or "abc" leave the stored rate
            // unchanged.
            double newDefaultRate = 0;
            if (double.TryParse(defaultRate, out newDefaultRate) &&
                companyVRCropType.DefaultRate != newDefaultRate)
            {
                companyVRCropType.DefaultRate = newDefaultRate;
                companyVRCropType.Save();
            }
        }
    }

    /// <summary>
    /// Only display state: unlike the other properties, changes here are never written back to the
    /// record.
    /// </summary>
    public string ZoneRateUnit
    {
        get { return zoneRateUnit; }
        set { zoneRateUnit = value; OnPropertyChanged("ZoneRateUnit"); }
    }
    public void CompanyVRCropTypeLoadData(CompanyVRCropType companyVRCropType)
    {
        // The record is stored first because the VRCropType setter on the next lines reads it.
        this.companyVRCropType = companyVRCropType;

        CompanyVRCropTypeID = companyVRCropType.CompanyVRCropTypeID;

        VRCropType = companyVRCropType.VRCropType;

        // Writing the field directly skips the DefaultRate setter's parse-and-save path; a stored
        // 30 shows as "30", and the change notification is raised by hand.
        this.defaultRate = companyVRCropType.DefaultRate.ToString();
        OnPropertyChanged("DefaultRate");
        // An empty stored unit is shown as "lbs/acre" without being saved.
        this.ZoneRateUnit = companyVRCropType.ZoneRateUnit != "" ? companyVRCropType.ZoneRateUnit : "lbs/acre";
     
    }

    public void Delete()
    {
        // Deletes with no confirmation, unlike DeleteRowAction.
        companyVRCropType.Delete();
    }
    #endregion
    #region // Commands
    public ICommand deleteRowCommand;
    public ICommand DeleteRowCommand
    {
        get
        {
            return deleteRowCommand ?? (deleteRowCommand = new DelegateCommand(DeleteRowAction));
        }
    }
    void DeleteRowAction()
    {
        // On Yes the record is deleted, but this row stays in the parent list until a Destroy
        // event carrying its ID reaches the parent's handler.
        if (MessageBox.Show("Are you sure you want to delete?", "Warning", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
            companyVRCropType.Delete();
        }
    }
    #endregion

}
#endregion
