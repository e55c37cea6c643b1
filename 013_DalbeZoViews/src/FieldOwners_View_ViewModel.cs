/*
 * A view model for the screen that edits one field's owners: field name, land location and a list
 * of editable owner rows. SetField loads the field and builds a row per owner. AddOwnerCommand
 * saves a new owner record for the field and appends its row itself. Owner Destroy notifications
 * remove rows, and field notifications refresh the name, location and header, while owner Create
 * and Update notifications are ignored. SubscribeEvents reads App, so SetField must run first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class FieldOwners_View_ViewModel : ViewModelBase
    {
        private readonly  EditFieldViewView_TabNavigator _editFieldViewViewTabNavigator;

        /// <summary>
        /// Set by SetField. The owner handler ignores notifications while it is null, and
        /// AddOwnerCommand builds new records with it.
        /// </summary>
        private CropRecordsClientDB.DBInfo dbinfo;

        private CropRecordsClientDB.Farm_Desktop farm;

        private CropRecordsClientDB.Field _field;

        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        private string fieldName = "";

        private string landLocation = "";

        public override Type WPFViewType()
        {
            return typeof(FieldOwners_View);
        }

        /// <summary>
        /// Rows are built by SetField and AddOwnerCommand and removed by the Destroy handler.
        /// </summary>
        public BindingList<FieldOwners_FieldOwner_View_ViewModel> FieldOwners { get; set; } = new BindingList<FieldOwners_FieldOwner_View_ViewModel>();

        public string FieldName
        {
            get
            {
                return this.fieldName;
            }
            set
            {
                this.fieldName = value;
                this.RaisePropertyChanged("FieldName");
            }
        }

        public string LandLocation
        {
            get
            {
                return this.landLocation;
            }
            set
            {
                this.landLocation = value;
                this.RaisePropertyChanged("LandLocation");
            }
        }

        public FieldOwners_View_ViewModel(EditFieldViewView_TabNavigator editFieldViewViewTabNavigator)
        {
            _editFieldViewViewTabNavigator = editFieldViewViewTabNavigator;
        }

        public void SetField(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, Field field)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this._field = field;

            this.dbinfo = this.farm.DBInfo;
            this.HeaderText = "Field " + this._field.FieldName;
            this.fieldName = this._field.FieldName;
            this.RaisePropertyChanged("FieldName");
            this.landLocation = this._field.LandLocation;
            this.RaisePropertyChanged("LandLocation");

            // Cleared before refilling, so repeated SetField calls do not duplicate rows.
            ViewModelBase_Manager.ClearBindingList(this.FieldOwners);
            foreach (FieldOwner fieldOwner in _field.FieldOwners())
            {
                var newItem = new FieldOwners_FieldOwner_View_ViewModel();
                newItem.SetFieldOwner(App, clientDeviceUser, farm, field, fieldOwner);
                this.FieldOwners.Add(newItem);
            }
        }

        /// <summary>
        /// Same edit-field hand-off as on the overview screen, reading farm and _field when the
        /// command runs.
        /// </summary>
        public ICommand EditFieldCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _editFieldViewViewTabNavigator.DisplayEditFieldViewView(TabbedView, farm, _field);
                });
            }
        }

        public ICommand AddOwnerCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The record is saved before its row is built, so the row wraps a stored
                    // record, and later edits through the row's setters reload and save it.
                    CropRecordsClientDB.FieldOwner newFieldOwner = new FieldOwner(dbinfo);
                    newFieldOwner.FieldID = _field.FieldID;
                    newFieldOwner.Save();
                    FieldOwners_FieldOwner_View_ViewModel fieldOwnerViewModel = new FieldOwners_FieldOwner_View_ViewModel();
                    fieldOwnerViewModel.SetFieldOwner(App, clientDeviceUser, farm, _field, newFieldOwner);
                    // Appended at the end without sorting. The handler here does not react to
                    // Create events, so this direct add is what puts the row on screen.
                    FieldOwners.Add(fieldOwnerViewModel);
                });
            }
        }

        /// <summary>
        /// Empties the owner rows without rebuilding them; SetField has to run again to fill the
        /// list.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            ViewModelBase_Manager.ClearBindingList(this.FieldOwners);
            base.RefreshChildTabbedViews();
        }

        public override void SubscribeEvents()
        {
            // Keeps the weak handlers from being registered twice; the base call runs either way.
            if (!this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldOwner_EventArgs>.AddHandler(this.App.crNotificationSource, "FieldOwner_Event", this.On_FieldOwner_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(this.App.crNotificationSource, "Field_Event", this.On_Field_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldOwner_EventArgs>.RemoveHandler(this.App.crNotificationSource, "FieldOwner_Event", this.On_FieldOwner_Event);
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(this.App.crNotificationSource, "Field_Event", this.On_Field_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_FieldOwner_Event(object Source, FieldOwner_EventArgs args)
        {
            // The dbinfo test comes first, so _field is not read before SetField. Only Destroy
            // changes the list.
            if (this.dbinfo != null && args.FieldID == this._field.FieldID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    this.FieldOwners.RemoveMatchingItems(args.FieldOwnerID);
                }
            }
        }

        public void On_Field_Event(object Source, Field_EventArgs args)
        {
            if (args.FieldID == this._field.FieldID)
            {
                // Reloads the field and re-copies the name, location and header; owner rows are
                // left as they are.
                _field.Reload();
                fieldName = _field.FieldName;
                this.RaisePropertyChanged("FieldName");
                landLocation = _field.LandLocation;
                this.RaisePropertyChanged("LandLocation");
                this.HeaderText = "Field " + this._field.FieldName;
            }
        }

        public override void Dispose()
        {
            // Owner rows are cleared before the base class is disposed.
            ViewModelBase_Manager.ClearBindingList(FieldOwners);
            base.Dispose();
        }
    }
}
