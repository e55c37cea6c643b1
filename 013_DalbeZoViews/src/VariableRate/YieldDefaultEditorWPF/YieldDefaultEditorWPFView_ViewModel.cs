/*
 * Lists the variable-rate yield defaults that belong to one contact, with one row view model per
 * record. SetContact fills the list from the database. After that, the list is kept in step with
 * the database through notification events rather than by editing it directly. The add command
 * only saves a new record, and the row appears when the matching Create event arrives. Destroy
 * events remove rows, and Update events are ignored because each row writes its own changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.YieldDefaultEditorWPF
{
    /// <summary>
    /// View model of the yield default editor
	/// </summary>
    [CropRecordsPCL.SRDITransient]
    public class YieldDefaultEditorWPFView_ViewModel : ViewModelBase
    {
        #region DataBound Observable members
        /// <summary>
        /// BindingList raises list-changed notifications as rows are added or removed, so the bound
        /// grid follows every change made below.
        /// </summary>
        public BindingList<YieldDefaultEditorWPFView_Row_ViewModel> YieldDefaults { get; set; } = new BindingList<YieldDefaultEditorWPFView_Row_ViewModel>();

        #endregion

        #region Variables
        CropRecordsClientDB.Contact contact;
        #endregion

        #region Events And Event Handlers
        #endregion

        #region Calculated Getters And Setters
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public YieldDefaultEditorWPFView_ViewModel()
        { }

		public override Type WPFViewType()
		{
            return typeof(YieldDefaultEditorWPFView);
		}

		/// <summary>
		/// Entry point after construction. The contact is kept for adding records and for filtering
		/// Create events, and calling this again clears and rebuilds the list.
		/// </summary>
		public void SetContact(CropRecordsApp app, CropRecordsClientDB.Contact contact)
		{
            this.App = app;
            this.contact = contact;

			HeaderText = "Yield Defaults";

            ViewModelBase_Manager.ClearBindingList(YieldDefaults);
            
            foreach (var vryd in Contact_Manager.VariableRateYieldDefaults(contact))
            {
                AddYieldDefaultRow(vryd);
            }
		}

        private void AddYieldDefaultRow(CropRecordsClientDB.VariableRateYieldDefault variableRateYieldDefault)
        {
            YieldDefaultEditorWPFView_Row_ViewModel vm = new YieldDefaultEditorWPFView_Row_ViewModel();
            vm.SetVariableRateYieldDefault(App, variableRateYieldDefault);
            YieldDefaults.Add(vm);
        }
        #endregion

        #region Commands
        System.Windows.Input.ICommand addCommand;
        public System.Windows.Input.ICommand AddCommand
        {
            get { return addCommand ?? (addCommand = new DelegateCommand(AddAction)); }
        }

        private void AddAction()
        {
            // The new record is created with default values and tied to this contact; no row is
            // added here, since the Create event handler does that.
            VariableRateYieldDefault defaults = new VariableRateYieldDefault(contact.DBInfo);
            defaults.ContactID = contact.ContactID;
            defaults.Save();
        }
        #endregion

        #region Events and Event Handlers
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // WeakEventManager holds the handler weakly, so the notification source does not
                // keep this view model alive. The SubscribedToEvents check stops the handler from
                // being added twice, and the event name string must match the event on
                // CREventSource.
                WeakEventManager<CREventSource, VariableRateYieldDefault_EventArgs>.AddHandler(App.crNotificationSource, "VariableRateYieldDefault_Event", On_VariableRateYieldDefault_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, VariableRateYieldDefault_EventArgs>.RemoveHandler(App.crNotificationSource, "VariableRateYieldDefault_Event", On_VariableRateYieldDefault_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_VariableRateYieldDefault_Event(Object Source, VariableRateYieldDefault_EventArgs args)
        {
            // Rows save their own edits and already show the new values, so updates need no list
            // change.
            if (args.EventTypeVerb == CREventTypeVerb.Update) { return; }

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                RemoveFromList(args.VariableRateYieldDefaultID);
                return;                
            }

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                // Only NewRow events for records of this contact add a row to this list.
                CropRecordsClientDB.VariableRateYieldDefault variableRateYieldDefault = new CropRecordsClientDB.VariableRateYieldDefault(contact.DBInfo, args.VariableRateYieldDefaultID);
                // The record is loaded by ID to read its owner; records of other contacts are
                // ignored.
                if (variableRateYieldDefault.ContactID != contact.ContactID) { return; }
                AddYieldDefaultRow(variableRateYieldDefault);
                return;
            }
        }
        /// <summary>
        /// Matching rows are collected first and removed afterwards, because removing from
        /// YieldDefaults while enumerating it would throw. Every row with the ID is removed; an
        /// unknown ID removes nothing.
        /// </summary>
        private void RemoveFromList(Guid variableRateYieldDefaultID)
        {
            List< YieldDefaultEditorWPFView_Row_ViewModel >removeItems = new List<YieldDefaultEditorWPFView_Row_ViewModel>();
            foreach (YieldDefaultEditorWPFView_Row_ViewModel vm in YieldDefaults)
            {
                if (vm.VariableRateYieldDefaultID == variableRateYieldDefaultID)
                {
                    removeItems.Add(vm);
                }
            }

            foreach (YieldDefaultEditorWPFView_Row_ViewModel vm in removeItems)
            {
                YieldDefaults.Remove(vm);
            }
        }

        #endregion

        #region Functions
        public override void Dispose()
		{
            // Rows are cleared before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(YieldDefaults);
            base.Dispose();
		}
	#endregion
    }
}
