/*
 * A view model for a read-only overview of one field: its name, land location, nominal and GPS
 * acres with a unit heading, and one child view model per owner. SetField loads these from the
 * field record and rebuilds the owner list. SubscribeEvents then hooks app-wide field and
 * field-owner notifications, so the overview follows changes saved elsewhere. Both commands hand
 * the current tab view, farm and field to navigators injected through the constructor, which open
 * the edit-field and field-owners screens. Dispose empties the owner list before base disposal.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class FieldOverview_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Both navigators come from the constructor and are used only by the two commands.
        /// </summary>
        private readonly  EditFieldViewView_TabNavigator _editFieldViewViewTabNavigator;

        private readonly FieldOwners_View_Tab_Navigator _fieldOwnersViewTabNavigator;

        /// <summary>
        /// Null until SetField runs; On_FieldOwner_Event uses it to ignore notifications that
        /// arrive before then.
        /// </summary>
        private CropRecordsClientDB.DBInfo dbinfo;

        private CropRecordsClientDB.Farm_Desktop farm;

        private CropRecordsClientDB.Field _field;

        private CropRecordsClientDB.ClientDeviceUser clientDeviceUser;

        private string fieldName = "";

        private string landLocation = "";

        private string acresNominal = "";

        private string acresGPS = "";

        private string acresUnitHeading = "";

        public override Type WPFViewType()
        {
            return typeof(FieldOverview_View);
        }

        /// <summary>
        /// A BindingList, so a bound list control sees each add and remove. SetField and the owner
        /// notification handler keep it in step with the field's owners.
        /// </summary>
        public BindingList<FieldOverview_FieldOwner_View_ViewModel> FieldOwners { get; set; } = new BindingList<FieldOverview_FieldOwner_View_ViewModel>();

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

        public string AcresNominal
        {
            get
            {
                return this.acresNominal;
            }
            set
            {
                this.acresNominal = value;
                this.RaisePropertyChanged("AcresNominal");
            }
        }

        public string AcresGPS
        {
            get
            {
                return this.acresGPS;
            }
            set
            {
                this.acresGPS = value;
                this.RaisePropertyChanged("AcresGPS");
            }
        }

        public string AcresUnitHeading
        {
            get
            {
                return this.acresUnitHeading;
            }
            set
            {
                this.acresUnitHeading = value;
                this.RaisePropertyChanged("AcresUnitHeading");
            }
        }

        public FieldOverview_View_ViewModel(EditFieldViewView_TabNavigator editFieldViewViewTabNavigator,
            FieldOwners_View_Tab_Navigator fieldOwnersViewTabNavigator)
        {
            _editFieldViewViewTabNavigator = editFieldViewViewTabNavigator;
            _fieldOwnersViewTabNavigator = fieldOwnersViewTabNavigator;
        }

        /// <summary>
        /// Needs non-null farm and field. App is set first because the child owner view models
        /// built below are given it, and SubscribeEvents later reads its notification source.
        /// </summary>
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
            // The acre figures use the default ToString, so their text follows the current
            // culture.
            this.acresNominal = this._field.AcresNominal.ToString();
            this.RaisePropertyChanged("AcresNominal");
            this.acresGPS = this._field.AcresGPS.ToString();
            this.RaisePropertyChanged("AcresGPS");
            this.acresUnitHeading = AcresConverter.AcresUnitHeading(this._field.AcresUnit);
            this.RaisePropertyChanged("AcresUnitHeading");
            // Emptied before refilling, so a repeated SetField does not leave duplicate owner
            // rows.
            ViewModelBase_Manager.ClearBindingList(this.FieldOwners);
            foreach (FieldOwner fieldOwner in _field.FieldOwners())
            {
                var newItem = new FieldOverview_FieldOwner_View_ViewModel();
                newItem.SetFieldOwner(App, clientDeviceUser, farm,field,fieldOwner);
                this.FieldOwners.Add(newItem);
            }
        }

        /// <summary>
        /// Each read builds a new command. farm and _field are read when the command runs, so it
        /// opens the editor for whichever field SetField last loaded.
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

        public ICommand EditFieldOwnersCommand => new DelegateCommand(() =>
        {
	        _fieldOwnersViewTabNavigator.ShowFieldOwnersScreen(TabbedView, farm, _field);
        });

        public override void RefreshChildTabbedViews()
        {
            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// The flag check stops the handlers being registered twice; the base call runs in either
        /// case. App must already be set, so call this after SetField.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this.SubscribedToEvents)
            {
                // WeakEventManager holds only a weak reference to this view model, so the app-wide
                // source does not keep a discarded overview alive.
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
            // Only notifications for this field matter. The dbinfo test comes first, so _field is
            // never read before SetField has run.
            if (this.dbinfo != null && args.FieldID == this._field.FieldID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // A Create event carries only IDs, so the new owner record is loaded from the
                    // database by its ID before a row is built for it.
                    CropRecordsClientDB.FieldOwner f = new CropRecordsClientDB.FieldOwner(this.dbinfo, args.FieldOwnerID);
                    FieldOverview_FieldOwner_View_ViewModel fieldOwnerViewModel = new FieldOverview_FieldOwner_View_ViewModel();
                    fieldOwnerViewModel.SetFieldOwner(App, clientDeviceUser, farm, _field, f);
                    FieldOwners.Add(fieldOwnerViewModel);
                    // Re-sorted by OwnerName after the append, so the new owner takes its place in
                    // name order instead of staying at the end.
                    CropRecordsWPF.Helper.BindingListHelper.Sort(this.FieldOwners, (a, b) => string.Compare(a.OwnerName, b.OwnerName));
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Updates and deletes are passed on by owner ID to the list helpers; no record
                    // is loaded here.
                    this.FieldOwners.RefreshMatchingItems(args.FieldOwnerID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    this.FieldOwners.RemoveMatchingItems(args.FieldOwnerID);
                }
            }
        }

        /// <summary>
        /// Reloads the field and re-copies every displayed value and the header the same way
        /// SetField does, leaving the owner list untouched.
        /// </summary>
        public void On_Field_Event(object Source, Field_EventArgs args)
        {
            if (args.FieldID == this._field.FieldID)
            {
                _field.Reload();
                fieldName = _field.FieldName;
                this.RaisePropertyChanged("FieldName");
                landLocation = _field.LandLocation;
                this.RaisePropertyChanged("LandLocation");
                acresNominal = _field.AcresNominal.ToString();
                this.RaisePropertyChanged("AcresNominal");
                acresGPS = _field.AcresGPS.ToString();
                this.RaisePropertyChanged("AcresGPS");
                acresUnitHeading = AcresConverter.AcresUnitHeading(_field.AcresUnit);
                this.RaisePropertyChanged("AcresUnitHeading");
                this.HeaderText = "Field " + this._field.FieldName;
            }
        }

        public override void Dispose()
        {
            // Owner rows are cleared first, through the same helper SetField uses, and then the
            // base class is disposed.
            ViewModelBase_Manager.ClearBindingList(FieldOwners);
            base.Dispose();
        }
    }
}
