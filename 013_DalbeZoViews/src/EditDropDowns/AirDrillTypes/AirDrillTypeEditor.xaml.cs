/*
 * Lets the user edit a list of air drill types. The editor view model fills a binding list with
 * one row view model per stored type, and each row writes name edits straight back to its record
 * and saves it. Adding and deleting only save records; the list itself changes through
 * AirDrillType events. A Create adds a row unless the record is obsolete, an Update that finds the
 * record obsolete removes its rows, and a Destroy removes them. SetApp must run before
 * SubscribeEvents, because the handler is attached to App's notification source.
 */
using DalbeZo;
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsWPF;

using System.ComponentModel;
using CropRecordsCore;

namespace DalbeZo.Views.EditDropDowns.AirDrillTypes
{
    #region AirDrillTypeEditor_Row_ViewModel

    /// <summary>
    /// Wraps one AirDrillType record for a single row. SetAirDrillType must be called before
    /// DrillType is set, because the setter reads the record without a null check.
    /// </summary>
    public class AirDrillTypeEditor_Row_ViewModel : ViewModelBase
    {
        private AirDrillType airdrilltype;

        public Guid AirDrillTypeID
        {
            get
            {
                // A row that has not yet been given a record reports Guid.Empty, so it matches no
                // record with a non-empty ID in RemoveAirDrillTypeFromList.
                if (airdrilltype != null)
                {
                    return airdrilltype.AirDrillTypeID;
                }
                return Guid.Empty;
            }
        }

        private string drillType = "";
        public string DrillType
        {
            get { return drillType; }
            set
            {
                drillType = value;
                // Saves only when the text really differs from the record, so setting the same
                // value again does not write to the database.
                if(airdrilltype.DrillType != drillType)
                {
                    airdrilltype.DrillType = drillType;
                    airdrilltype.Save();
                }
            }
        }

        private ICommand deletecommand;

        public AirDrillTypeEditor_Row_ViewModel() { }

        public void SetAirDrillType(AirDrillType airdrilltype, CropRecordsApp app)
        {
            App = app;
            this.airdrilltype = airdrilltype;
            // Assigns the backing field instead of the property, so loading a record does not
            // trigger a save; the change notification then updates the bound text.
            drillType = airdrilltype.DrillType;
            OnPropertyChanged("DrillType");
        }

        public ICommand DeleteButtonPressed
        {
            get
            {
                return deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand));
            }
        }
        private void DeleteButtonCommand()
        {
            if (MessageBoxResult.Yes == MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo))
            {
                // This is a soft delete: the record is flagged obsolete and saved, not removed.
                // The row stays in the list until the editor's handler sees an Update event
                // reporting the record as obsolete.
                airdrilltype.Obsolete = true;
                airdrilltype.Save();
            }
        }
    }

    #endregion AirDrillTypeEditor_Row_ViewModel

    #region AirDrillTypeEditor_View

    public partial class AirDrillTypeEditorView : UserControl
    {
        public AirDrillTypeEditorView()
        {
            InitializeComponent();
        }
    }

    #endregion AirDrillTypeEditor_View

    #region AirDrillTypeEditor_ViewModel

    [CropRecordsPCL.SRDITransient]//ViewModel
    public class AirDrillTypeEditor_ViewModel : ViewModelBase
    {
        private CRDataContext dataContext;

        /// <summary>
        /// The data context passed in supplies the user database info used for every load and save
        /// in this editor.
        /// </summary>
        public AirDrillTypeEditor_ViewModel(CRDataContext dataContext)
        {
            this.dataContext = dataContext;
            AirDrillTypeItemLists = new BindingList<AirDrillTypeEditor_Row_ViewModel>();
        }

        public override System.Type WPFViewType()
        {
            return typeof(AirDrillTypeEditorView);
        }

        #region Properties

        public BindingList<AirDrillTypeEditor_Row_ViewModel> AirDrillTypeItemLists { get; set; }

        #endregion

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();

            HeaderText = "Air Drill Types";
        }

        public void LoadData()
        {
            // Clears the list first, so repeated calls rebuild it instead of appending duplicate
            // rows.
            AirDrillTypeItemLists.Clear();
            AirDrillType adt = new AirDrillType(dataContext.UserDBInfo);
            foreach (AirDrillType airdrilltype in AirDrillType_Manager.AirDrillTypes(dataContext.UserDBInfo,false))
            {
                AirDrillTypeEditor_Row_ViewModel vmodel = new AirDrillTypeEditor_Row_ViewModel();
                vmodel.SetAirDrillType(airdrilltype,App);
                AirDrillTypeItemLists.Add(vmodel);
            }
        }

        private ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddButtonCommand));
            }
        }
        private void AddButtonCommand()
        {
            // Only saves a new record. It shows up in the list once a Create event for it reaches
            // On_AirDrillType_Event, which also skips it if it is obsolete.
            AirDrillType airdrilltype = new AirDrillType(dataContext.UserDBInfo);
            airdrilltype.Save();
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps the handler from being attached twice. The weak
            // event manager lets the notification source hold the handler without keeping this
            // view model alive.
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, AirDrillType_EventArgs>.AddHandler(App.crNotificationSource, "AirDrillType_Event", On_AirDrillType_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handler only when it is subscribed, matching the guard in
            // SubscribeEvents.
            if (SubscribedToEvents == true)
            {

                WeakEventManager<CREventSource, AirDrillType_EventArgs>.RemoveHandler(App.crNotificationSource, "AirDrillType_Event", On_AirDrillType_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_AirDrillType_Event(object? Source, AirDrillType_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Reloads the record by ID from the database rather than using the event args
                // alone, so its current Obsolete flag decides whether it is shown.
                AirDrillType airdrilltype = new AirDrillType(dataContext.UserDBInfo, args.AirDrillTypeID);
                if(!airdrilltype.Obsolete) // if the new entry was marked as obsolete it shouldn't be listed
                {
                    AirDrillTypeEditor_Row_ViewModel vmodel = new AirDrillTypeEditor_Row_ViewModel();
                    vmodel.SetAirDrillType(airdrilltype, App);
                    AirDrillTypeItemLists.Add(vmodel);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                AirDrillType airdrilltype = new AirDrillType(dataContext.UserDBInfo, args.AirDrillTypeID);
                // Name changes are not applied to existing rows here. An update only matters when
                // the record is now obsolete, as after a row's delete, and then its rows are
                // removed.
                if (airdrilltype.Obsolete)
                    RemoveAirDrillTypeFromList(args.AirDrillTypeID);
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveAirDrillTypeFromList(args.AirDrillTypeID);
            }
        }

        /// <summary>
        /// Collects the matches first and removes them afterwards, because removing from a
        /// BindingList while enumerating it throws. Every row with the ID is removed, so duplicate
        /// rows are handled too.
        /// </summary>
        private void RemoveAirDrillTypeFromList(Guid airDrillTypeID)
        {
            List<AirDrillTypeEditor_Row_ViewModel> itemsToRemove = new List<AirDrillTypeEditor_Row_ViewModel>();
            foreach (AirDrillTypeEditor_Row_ViewModel vmodel in AirDrillTypeItemLists)
            {
                if (vmodel.AirDrillTypeID == airDrillTypeID)
                {
                    itemsToRemove.Add(vmodel);
                }
            }
            foreach(AirDrillTypeEditor_Row_ViewModel item in itemsToRemove) 
            {
                AirDrillTypeItemLists.Remove(item);
                
            }
        }

        public override void Dispose()
        {
            // Clears the rows through the shared helper before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList<AirDrillTypeEditor_Row_ViewModel>(AirDrillTypeItemLists);
            base.Dispose();
        }
    }

    #endregion AirDrillTypeEditor_ViewModel
}  
