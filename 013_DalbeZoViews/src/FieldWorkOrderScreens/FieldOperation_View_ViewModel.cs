/*
 * Presents one field operation as bindable display values and keeps them current.
 * SetFieldOperation copies the operation's creator, work-order type, date, acres, notes and work
 * type into fields, then rebuilds the child lists of products, fertilizers, blends, seed rates and
 * notes. The Acres and Notes setters write edits back by reloading the operation and saving it
 * only when the stored value differs. After SubscribeEvents, the On_*_Event handlers add, refresh
 * or remove child items when events for this operation arrive from App.crNotificationSource. The
 * commands create new fertilizer or blend rows and open editors for them, add notes, or delete the
 * operation after a permission check and a confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Extensions.DependencyInjection;

using DalbeZo.Views.MainWPF.TabbedView;

using CropRecordsCore;

using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    [SRDITransient]
    public class FieldOperation_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolves note view models through GetRequiredService, which throws if
        /// FieldWorkOrder_Note_ViewModel is not registered; the other child view models are created
        /// with new.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Farm passed to blend view models and editors, and used by DeleteFieldOperationCommand to
        /// find the current user's farm contact.
        /// </summary>
        Farm_Desktop farm;
        /// <summary>
        /// Taken from the operation's DBInfo in SetFieldOperation; new fertilizer, blend and note
        /// rows are created against it, and On_Note_Event loads notes through it.
        /// </summary>
        DBInfo dbinfo;
        /// <summary>
        /// Passed on to each child view model and editor, and its Contact is used to look up the
        /// farm contact for new notes and deletions.
        /// </summary>
        ClientDeviceUser clientDeviceUser = null;

        /// <summary>
        /// Set by SetFieldOperation; the event handlers and the seed-rate, product, fertilizer and
        /// blend commands read it without a null check, so they need SetFieldOperation to have run
        /// first.
        /// </summary>
        public FieldOperation FieldOperation { get; set; }

        /// <summary>
        /// Guid.Empty until SetFieldOperation assigns the operation's ID.
        /// </summary>
        public override Guid ID => fieldOperationID;

        /// <summary>
        /// The view model is shown with FieldWorkOrder_View, not a view named after the field
        /// operation.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FieldWorkOrder_View);
        }

        // Display Stuff About A FieldOperation

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Private backing value for ID; it is changed only by SetFieldOperation.
        /// </summary>
        private Guid fieldOperationID { get; set; } = Guid.Empty;

        private string _createdBy = "";
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                this._createdBy = value;
                RaisePropertyChanged("CreatedBy");
            }
        }


        private string _fieldWorkOrderType = "";
        public string FieldWorkOrderType
        {
            get { return _fieldWorkOrderType; }
            set
            {
                this._fieldWorkOrderType = value;
                RaisePropertyChanged("FieldWorkOrderType");
            }
        }


        private string _operationName = "";
        public string OperationName
        {
            get { return _operationName; }
            set
            {
                this._operationName = value;
                RaisePropertyChanged("OperationName");
            }
        }

        private string _fieldWorkType = "";
        public string FieldWorkType
        {
            get { return _fieldWorkType; }
            set
            {
                this._fieldWorkType = value;
                RaisePropertyChanged("FieldWorkType");
            }
        }

        private string _dateCreated = "";
        public string DateCreated
        {
            get { return _dateCreated; }
            set
            {
                this._dateCreated = value;
                RaisePropertyChanged("DateCreated");
            }
        }

        private string _dateCreatedShort = "";
        public string DateCreatedShort
        {
            get { return _dateCreatedShort; }
            set
            {
                this._dateCreatedShort = value;
                RaisePropertyChanged("DateCreatedShort");
            }
        }

        private string _acres = "";
        /// <summary>
        /// Besides notifying the UI, the setter writes the edit back to the operation. It reloads
        /// the operation, parses the text as a double, and saves only when the parse succeeds and
        /// the number differs from the stored Acres.
        /// </summary>
        public string Acres
        {
            get { return _acres; }
            set
            {
                this._acres = value;
                RaisePropertyChanged("Acres");

                // Update the database with any change:
                if (FieldOperation != null)
                {
                    // Reload comes before the comparison, so the equality check and the Save act
                    // on the operation as just reloaded.
                    FieldOperation.Reload();
                    double acr_ = 0.0;
                    // Text that does not parse, such as "abc" or an empty box, leaves the database
                    // unchanged while the typed text stays on screen; "12.5" against a stored 12.5
                    // also skips Save.
                    if (Double.TryParse(_acres, out acr_))
                    {
                        if (FieldOperation.Acres != acr_)
                        {
                            FieldOperation.Acres = acr_;
                            FieldOperation.Save();
                        }
                    }
                }
            }
        }

        private string notes = "";
        /// <summary>
        /// Like Acres, the setter reloads the operation and saves only when the stored notes
        /// differ. A null value is compared and saved as given.
        /// </summary>
        public string Notes
        {
            get { return notes; }
            set
            {
                notes = value;
                RaisePropertyChanged("Notes");

                // Update the database with any change:
                if (FieldOperation != null)
                {
                    FieldOperation.Reload();
                    // Skipping Save when the text is unchanged keeps repeated sets of the same
                    // value from writing again.
                    if (FieldOperation.Notes != notes)
                    {
                        FieldOperation.Notes = notes;
                        FieldOperation.Save();
                    }
                }
            }
        }

        private bool isSeedingJob = false;
        /// <summary>
        /// Also raises IsSeedOrFertilizerJob, because that getter is computed from this flag and
        /// IsFertilizerJob.
        /// </summary>
        public bool IsSeedingJob
        {
            get { return isSeedingJob; }
            set
            {
                isSeedingJob = value;
                RaisePropertyChanged("IsSeedingJob");
                RaisePropertyChanged("IsSeedOrFertilizerJob");
            }
        }

        private bool isFertilizerJob = false;
        public bool IsFertilizerJob
        {
            get { return isFertilizerJob; }
            set
            {
                isFertilizerJob = value;
                RaisePropertyChanged("IsFertilizerJob");
                RaisePropertyChanged("IsSeedOrFertilizerJob");
            }
        }

        private bool isFieldWorkJob = false;
        public bool IsFieldWorkJob
        {
            get { return isFieldWorkJob; }
            set
            {
                isFieldWorkJob = value;
                RaisePropertyChanged("IsFieldWorkJob");
            }
        }

        private bool isVariableRateJob = false;
        public bool IsVariableRateJob
        {
            get { return isVariableRateJob; }
            set
            {
                isVariableRateJob = value;
                RaisePropertyChanged("IsVariableRateJob");
            }
        }

        private bool isSprayJob = false;
        public bool IsSprayJob
        {
            get { return isSprayJob; }
            set
            {
                isSprayJob = value;
                RaisePropertyChanged("IsSprayJob");
            }
        }

        private bool isHarvestJob = false;
        public bool IsHarvestJob
        {
            get { return isHarvestJob; }
            set
            {
                isHarvestJob = value;
                RaisePropertyChanged("IsHarvestJob");
            }
        }

        private bool isSoilTestJob = false;
        public bool IsSoilTestJob
        {
            get { return isSoilTestJob; }
            set
            {
                isSoilTestJob = value;
                RaisePropertyChanged("IsSoilTestJob");
            }
        }

        private bool isScoutingJob = false;
        public bool IsScoutingJob
        {
            get { return isScoutingJob; }
            set
            {
                isScoutingJob = value;
                RaisePropertyChanged("IsScoutingJob");
            }
        }

        private bool isMappingJob = false;
        public bool IsMappingJob
        {
            get { return isMappingJob; }
            set
            {
                isMappingJob = value;
                RaisePropertyChanged("IsMappingJob");
            }
        }

        private bool isReportingJob = false;
        public bool IsReportingJob
        {
            get { return isReportingJob; }
            set
            {
                isReportingJob = value;
                RaisePropertyChanged("IsReportingJob");
            }
        }

        /// <summary>
        /// Read-only and computed on each get; it has no backing field, so its change notices come
        /// from the IsSeedingJob and IsFertilizerJob setters.
        /// </summary>
        public bool IsSeedOrFertilizerJob
	    {
            get { return (isSeedingJob || isFertilizerJob); }
        }

        /// <summary>
        /// Filled by GetFieldOperationSeedRates and kept current by
        /// On_FieldOperationSeedRate_Event; the other three child lists follow the same pattern
        /// with their own loaders and handlers.
        /// </summary>
        BindingList<FieldOperationSeedRate_View_ViewModel> _FieldOperationSeedRates = new BindingList<FieldOperationSeedRate_View_ViewModel>();
        public BindingList<FieldOperationSeedRate_View_ViewModel> FieldOperationSeedRates
        {
            get { return _FieldOperationSeedRates; }
            set
            {
                _FieldOperationSeedRates = value;
            }
        }


        BindingList<FieldOperationProduct_View_ViewModel> _FieldOperationProducts = new BindingList<FieldOperationProduct_View_ViewModel>();
        public BindingList<FieldOperationProduct_View_ViewModel> FieldOperationProducts
        {
            get
            {
                return _FieldOperationProducts;
            }
            set
            {
                _FieldOperationProducts = value;
            }
        }

        BindingList<FieldOperationFertilizer_View_ViewModel> _FieldOperationFertilizers = new BindingList<FieldOperationFertilizer_View_ViewModel>();
        public BindingList<FieldOperationFertilizer_View_ViewModel> FieldOperationFertilizers
        {
            get
            {
                return _FieldOperationFertilizers;
            }
            set
            {
                _FieldOperationFertilizers = value;
            }
        }

        BindingList<FieldOperationBlend_View_ViewModel> _FieldOperationBlends = new BindingList<FieldOperationBlend_View_ViewModel>();
        public BindingList<FieldOperationBlend_View_ViewModel> FieldOperationBlends
        {
            get
            {
                return _FieldOperationBlends;
            }
            set
            {
                _FieldOperationBlends = value;
            }
        }

        /// <summary>
        /// Filled by GetNotesList and changed by On_Note_Event, which matches notes on ParentRowID
        /// rather than FieldOperationID.
        /// </summary>
        public BindingList<FieldWorkOrder_Note_ViewModel> NotesList { get; set; } = new BindingList<FieldWorkOrder_Note_ViewModel>();

        /// <summary>
        /// A fresh SourceScreen Guid is made for each instance.
        /// </summary>
        public FieldOperation_View_ViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            SourceScreen = Guid.NewGuid();
        }

		/// <summary>
		/// Must run before any handler, command or Refresh uses this view model, since those read
		/// FieldOperation, dbinfo and farm. It writes to backing fields and raises the notices
		/// itself, so loading acres and notes here does not trigger the reload-and-save logic in
		/// their setters. Each child loader clears its list first, which lets Refresh call this
		/// again without duplicating items.
		/// </summary>
		public void SetFieldOperation(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldOperation fieldOperation, Farm_Desktop farm)
        {
            App = app;
			// Later rows for notes, fertilizers and blends are created against this same DBInfo.
			dbinfo = fieldOperation.DBInfo;
            this.clientDeviceUser = clientDeviceUser;

            FieldOperation = fieldOperation;
            fieldOperationID = fieldOperation.FieldOperationID;
            this.farm = farm;

            // created by
            _createdBy = "";
            // The name is set only when both the farm contact and its contact exist in the
            // database; otherwise it stays empty.
            FarmContact created_farm_contact = fieldOperation.FarmContact;
            if(created_farm_contact.ExistsInDatabase)
            {
                Contact created_by = created_farm_contact.Contact;
                if (created_by.ExistsInDatabase)
                {
                    _createdBy = created_by.FullName;
                }
            }
            RaisePropertyChanged("Created By");


            // Operation Type:
            FieldWorkOrder fieldWorkOrder = fieldOperation.FieldWorkOrder;
            // The first true flag in this chain decides both strings, in the order seed,
            // fertilizer, field work, variable rate, spray, harvest, soil test, weed observation,
            // mapping, reporting. If no flag is true, both stay empty.
            _fieldWorkOrderType = "";
            _operationName = "";
            if (fieldWorkOrder.IsSeedWorkOrder)
            {
                _fieldWorkOrderType = "Seeding Job";
				_operationName = "Seeded";
			}
            else if (fieldWorkOrder.IsFertilizerWorkOrder)
            {
                _fieldWorkOrderType = "Fertilizing Job";
                _operationName = "Fertilized";
            }
            else if (fieldWorkOrder.IsFieldWorkWorkOrder)
            {
                _fieldWorkOrderType = "Field Work Job";
                _operationName = "Worked";
            }
            else if (fieldWorkOrder.IsVariableRateWorkOrder)
            {
                _fieldWorkOrderType = "Variable Rate Job";
                _operationName = "Prescribed";
            }
            else if (fieldWorkOrder.IsSprayWorkOrder)
            {
                _fieldWorkOrderType = "Spray Job";
                _operationName = "Sprayed";
            }
            else if (fieldWorkOrder.IsHarvestWorkOrder)
            {
                _fieldWorkOrderType = "Harvest Job";
                _operationName = "Harvested";
            }
            else if (fieldWorkOrder.IsSoilTestWorkOrder)
            {
                _fieldWorkOrderType = "Soil Test Job";
                _operationName = "Soil Tested";
            }
            else if (fieldWorkOrder.IsWeedObservationWorkOrder)
            {
                _fieldWorkOrderType = "Field Scouting Job";
                _operationName = "Scouted";
            }
            else if (fieldWorkOrder.IsMappingWorkOrder)
            {
                _fieldWorkOrderType = "Mapping Job";
                _operationName = "Mapped";
            }
            else if (fieldWorkOrder.IsReportingWorkOrder)
            {
                _fieldWorkOrderType = "Reporting Job";
                _operationName = "Reported";
            }

            // These notices follow the direct field writes above, which bypass the property
            // setters.
            RaisePropertyChanged("FieldWorkOrderType");
            RaisePropertyChanged("OperationName");




            // work order created by
            _createdBy = "";
            // Same two-step existence check as above, this time on the work order's farm contact.
            FarmContact created_farm_contact2 = fieldWorkOrder.FarmContact;
            if (created_farm_contact2.ExistsInDatabase)
            {
                Contact created_by = created_farm_contact2.Contact;
                if (created_by.ExistsInDatabase)
                {
                    _createdBy = created_by.FullName;
                }
            }
            RaisePropertyChanged("CreatedBy");


            // date created
            DateTime DateCreatedDateTime = fieldOperation.EndTimeStamp.ToLocalTime();
            // The operation's EndTimeStamp, converted to local time, serves as the creation date
            // here; the long form joins the long date and long time strings with a space.
            _dateCreated = DateCreatedDateTime.ToLongDateString() + " " + DateCreatedDateTime.ToLongTimeString();
            RaisePropertyChanged("DateCreated");


            // date created short
            _dateCreatedShort = DateCreatedDateTime.ToString("MMM d, yyyy");
            // The format "MMM d, yyyy" gives the abbreviated month name, the day without a leading
            // zero, and a four-digit year.
            RaisePropertyChanged("DateCreatedShort");


            // acres
            _acres = fieldOperation.Acres.ToString();
            // The double is turned into text with ToString, using the current culture's number
            // format.
            RaisePropertyChanged("Acres");

            // notes
            notes = fieldOperation.Notes;
            RaisePropertyChanged("Notes");

			// work order types
			IsSeedingJob = fieldWorkOrder.IsSeedWorkOrder;
            // Unlike the type and name strings, these flags are copied one by one. If the work
            // order reports more than one type, several can be true while the strings above show
            // only the first.
            IsFertilizerJob = fieldWorkOrder.IsFertilizerWorkOrder;
            IsFieldWorkJob = fieldWorkOrder.IsFieldWorkWorkOrder;
            IsVariableRateJob = fieldWorkOrder.IsVariableRateWorkOrder;
            IsSprayJob = fieldWorkOrder.IsSprayWorkOrder;
            IsHarvestJob = fieldWorkOrder.IsHarvestWorkOrder;
            IsSoilTestJob = fieldWorkOrder.IsSoilTestWorkOrder;
            IsScoutingJob = fieldWorkOrder.IsWeedObservationWorkOrder;
            IsMappingJob = fieldWorkOrder.IsMappingWorkOrder;
            IsReportingJob = fieldWorkOrder.IsReportingWorkOrder;

            // Each loader clears its list before adding, so the lists always mirror the manager's
            // current results for this operation.
            GetFieldOperationProducts();

			GetFieldOperationFertilizers();

			GetFieldOperationBlends();

            GetFieldOperationSeedRates();

            GetNotesList();

            // Only the first work type is shown. With two entries the second is ignored, and with
            // none FieldWorkType becomes an empty string.
            List<FieldOperationFieldWork> work_types = FieldOperation_Manager.FieldOperationFieldWork(fieldOperation);
            string _fieldWorkTypes = "";
            if (work_types.Count > 0)
            {
                _fieldWorkTypes = work_types[0].FieldWorkType;
            }
            // Assigned through the property so that its change notice is raised.
            FieldWorkType = _fieldWorkTypes;
		}

		/// <summary>
		/// Rebuilds NotesList from FieldOperation_Manager.NotesList, creating each note view model
		/// from the service provider and handing it this view model's TabbedView.
		/// </summary>
		private void GetNotesList()
		{
			// Clearing first keeps repeated calls from SetFieldOperation and Refresh from adding
			// duplicate notes.
			ViewModelBase_Manager.ClearBindingList(NotesList);

			#region Get Any Notes For This Field Operation

			List<Note> notes = FieldOperation_Manager.NotesList(FieldOperation);
			foreach (Note note in notes)
			{
				// Each note gets its own instance from the service provider, and TabbedView is
				// copied so the note can work with the same tab host.
				FieldWorkOrder_Note_ViewModel fwons = _serviceProvider.GetRequiredService<FieldWorkOrder_Note_ViewModel>();
				fwons.SetNote(App, note);
                fwons.TabbedView = TabbedView;

                NotesList.Add(fwons);

			} // loop each note

			#endregion

		}

		/// <summary>
		/// Clears and refills FieldOperationSeedRates with one view model per seed rate the manager
		/// returns for FieldOperation.
		/// </summary>
		void GetFieldOperationSeedRates()
        {
            ViewModelBase_Manager.ClearBindingList(FieldOperationSeedRates);

            List<FieldOperationSeedRate> fieldOperationSeedRates = FieldOperation_Manager.FieldOperationSeedRates(FieldOperation);
            foreach (FieldOperationSeedRate fieldOperationSeedRate in fieldOperationSeedRates)
            {
                FieldOperationSeedRate_View_ViewModel fosrvm = new FieldOperationSeedRate_View_ViewModel();
                fosrvm.SetFieldOperationSeedRate(App, clientDeviceUser, fieldOperationSeedRate);
                FieldOperationSeedRates.Add(fosrvm);
            }
        }

		/// <summary>
		/// Clears and refills FieldOperationProducts from the manager's product rows for this
		/// operation.
		/// </summary>
		void GetFieldOperationProducts()
		{
			ViewModelBase_Manager.ClearBindingList(FieldOperationProducts);
			
			List<FieldOperationProduct> fieldOperationProducts = FieldOperation_Manager.FieldOperationProducts(FieldOperation);
			foreach (FieldOperationProduct fieldOperationProduct in fieldOperationProducts)
			{
				FieldOperationProduct_View_ViewModel fopvm = new FieldOperationProduct_View_ViewModel();
				fopvm.SetFieldOperationProduct(App, clientDeviceUser, fieldOperationProduct);
				FieldOperationProducts.Add(fopvm);
			}
		}

		/// <summary>
		/// Clears and refills FieldOperationFertilizers from the manager's fertilizer rows for this
		/// operation.
		/// </summary>
		void GetFieldOperationFertilizers()
		{
			ViewModelBase_Manager.ClearBindingList(FieldOperationFertilizers);

			List<FieldOperationFertilizer> fieldOperationFertilizers = FieldOperation_Manager.FieldOperationFertilizers(FieldOperation);
			foreach (FieldOperationFertilizer fieldOperationFertilizer in fieldOperationFertilizers)
			{
                FieldOperationFertilizer_View_ViewModel fofvm = new FieldOperationFertilizer_View_ViewModel();
				fofvm.SetFieldOperationFertilizer(App, clientDeviceUser, fieldOperationFertilizer);
				FieldOperationFertilizers.Add(fofvm);
			}
		}

		/// <summary>
		/// Clears and refills FieldOperationBlends. Unlike the other child lists, each blend view
		/// model also receives the farm.
		/// </summary>
		void GetFieldOperationBlends()
		{
			ViewModelBase_Manager.ClearBindingList(FieldOperationBlends);

			List<FieldOperationBlend> fieldOperationBlends = FieldOperation_Manager.FieldOperationBlends(FieldOperation);
			foreach (FieldOperationBlend fieldOperationBlend in fieldOperationBlends)
			{ 
				FieldOperationBlend_View_ViewModel fobvm = new FieldOperationBlend_View_ViewModel();
				fobvm.SetFieldOperationBlend(App, clientDeviceUser, fieldOperationBlend, farm);
				FieldOperationBlends.Add(fobvm);
			}
		}

        /// <summary>
        /// Registers the five handlers with App.crNotificationSource through WeakEventManager,
        /// which holds the listener weakly, so the subscription alone does not keep this view model
        /// alive. Handlers are added only while SubscribedToEvents is false, and the base call runs
        /// either way.
        /// </summary>
        public override void SubscribeEvents()
        {
			// App must already be set, which happens in SetFieldOperation.
			if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldOperationSeedRate_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperationSeedRate_Event", new EventHandler<FieldOperationSeedRate_EventArgs>(On_FieldOperationSeedRate_Event));
                WeakEventManager<CREventSource, FieldOperationProduct_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperationProduct_Event", new EventHandler<FieldOperationProduct_EventArgs>(On_FieldOperationProduct_Event));
                WeakEventManager<CREventSource, FieldOperationFertilizer_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperationFertilizer_Event", new EventHandler<FieldOperationFertilizer_EventArgs>(On_FieldOperationFertilizer_Event));
                WeakEventManager<CREventSource, FieldOperationBlend_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperationBlend_Event", new EventHandler<FieldOperationBlend_EventArgs>(On_FieldOperationBlend_Event));
                WeakEventManager<CREventSource, Note_EventArgs>.AddHandler(App.crNotificationSource, "Note_Event", new EventHandler<Note_EventArgs>(On_Note_Event));
            }

            base.SubscribeEvents();
        }

		/// <summary>
		/// Removes the same five handlers added by SubscribeEvents, but only while
		/// SubscribedToEvents is true, and then calls the base.
		/// </summary>
		public override void UnsubscribeEvents()
		{
			if (SubscribedToEvents)
			{
				WeakEventManager<CREventSource, FieldOperationSeedRate_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperationSeedRate_Event", new EventHandler<FieldOperationSeedRate_EventArgs>(On_FieldOperationSeedRate_Event));
                WeakEventManager<CREventSource, FieldOperationProduct_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperationProduct_Event", new EventHandler<FieldOperationProduct_EventArgs>(On_FieldOperationProduct_Event));
                WeakEventManager<CREventSource, FieldOperationFertilizer_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperationFertilizer_Event", new EventHandler<FieldOperationFertilizer_EventArgs>(On_FieldOperationFertilizer_Event));
                WeakEventManager<CREventSource, FieldOperationBlend_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperationBlend_Event", new EventHandler<FieldOperationBlend_EventArgs>(On_FieldOperationBlend_Event));
                WeakEventManager<CREventSource, Note_EventArgs>.RemoveHandler(App.crNotificationSource, "Note_Event", new EventHandler<Note_EventArgs>(On_Note_Event));
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Ignores events for other operations. On Create it loads the row by ID and adds a view
        /// model only if the row exists; on Update it refreshes items matching the ID; on Destroy
        /// it removes them. The product, fertilizer and blend handlers below work the same way.
        /// </summary>
        public void On_FieldOperationSeedRate_Event(object? Source, FieldOperationSeedRate_EventArgs args)
        {
            // The notification source carries events for every operation, so this filter keeps
            // other operations' seed rates out of the list.
            if (args.FieldOperationID == FieldOperation.FieldOperationID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The existence check guards against a Create event whose row can no longer be
                    // found, for example one removed before the event was handled.
                    FieldOperationSeedRate fosr = new FieldOperationSeedRate(FieldOperation.DBInfo, args.FieldOperationSeedRateID);
                    if(fosr.ExistsInDatabase)
                    {
                        FieldOperationSeedRate_View_ViewModel fosrvm = new FieldOperationSeedRate_View_ViewModel();
                        fosrvm.SetFieldOperationSeedRate(App, clientDeviceUser, fosr);
                        FieldOperationSeedRates.Add(fosrvm);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Update and Destroy act only on items already in the list whose ID matches;
                    // with no match nothing changes.
                    ViewModelBase_Manager.RefreshMatchingItems(FieldOperationSeedRates, args.FieldOperationSeedRateID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldOperationSeedRates, args.FieldOperationSeedRateID);
                }
            }
        }

        /// <summary>
        /// Same Create, Update and Destroy handling as the seed-rate handler, applied to
        /// FieldOperationProducts.
        /// </summary>
        public void On_FieldOperationProduct_Event(object? Source, FieldOperationProduct_EventArgs args)
        {
            if (args.FieldOperationID == FieldOperation.FieldOperationID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    FieldOperationProduct p = new FieldOperationProduct(FieldOperation.DBInfo, args.FieldOperationProductID);
                    if(p.ExistsInDatabase)
                    {
                        FieldOperationProduct_View_ViewModel appProduct = new FieldOperationProduct_View_ViewModel();
                        appProduct.SetFieldOperationProduct(App, clientDeviceUser, p);
                        FieldOperationProducts.Add(appProduct);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldOperationProducts, args.FieldOperationProductID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldOperationProducts, args.FieldOperationProductID);
                }
            }
        }

        /// <summary>
        /// Same Create, Update and Destroy handling, applied to FieldOperationFertilizers; new rows
        /// from AddFertilizerWithSeedCommand reach the list through this path.
        /// </summary>
        public void On_FieldOperationFertilizer_Event(object? Source, FieldOperationFertilizer_EventArgs args)
        {
            if (args.FieldOperationID == FieldOperation.FieldOperationID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    FieldOperationFertilizer p = new FieldOperationFertilizer(FieldOperation.DBInfo, args.FieldOperationFertilizerID);
                    if(p.ExistsInDatabase)
                    {
                        FieldOperationFertilizer_View_ViewModel appProduct = new FieldOperationFertilizer_View_ViewModel();
                        appProduct.SetFieldOperationFertilizer(App, clientDeviceUser, p);
                        FieldOperationFertilizers.Add(appProduct);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldOperationFertilizers, args.FieldOperationFertilizerID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldOperationFertilizers, args.FieldOperationFertilizerID);
                }
            }
        }

        /// <summary>
        /// Same Create, Update and Destroy handling, applied to FieldOperationBlends, with the farm
        /// passed to each new blend view model.
        /// </summary>
        public void On_FieldOperationBlend_Event(object? Source, FieldOperationBlend_EventArgs args)
        {
            if (args.FieldOperationID == FieldOperation.FieldOperationID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    FieldOperationBlend p = new FieldOperationBlend(FieldOperation.DBInfo, args.FieldOperationBlendID);
                    if(p.ExistsInDatabase)
                    {
                        FieldOperationBlend_View_ViewModel appProduct = new FieldOperationBlend_View_ViewModel();
                        appProduct.SetFieldOperationBlend(App, clientDeviceUser, p, farm);
                        FieldOperationBlends.Add(appProduct);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(FieldOperationBlends, args.FieldOperationBlendID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(FieldOperationBlends, args.FieldOperationBlendID);
                }
            }
        }

        /// <summary>
        /// Notes are tied to this operation through ParentRowID, which AddNewCommentCommand sets to
        /// the operation's ID.
        /// </summary>
        public void On_Note_Event(object? Source, Note_EventArgs args)
        {
            if (args.ParentRowID == FieldOperation.FieldOperationID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The note is loaded through dbinfo, whereas the other handlers use
                    // FieldOperation.DBInfo; SetFieldOperation sets both from the same operation.
                    Note note = new Note(dbinfo, args.NoteID);
                    if (note.ExistsInDatabase)
                    {
                        // Built the same way as in GetNotesList, with the same TabbedView, so
                        // notes added live behave like the ones loaded at the start.
                        FieldWorkOrder_Note_ViewModel FieldWorkOrder_Note_ViewModel = _serviceProvider.GetRequiredService<FieldWorkOrder_Note_ViewModel>();
                        FieldWorkOrder_Note_ViewModel.SetNote(App, note);
                        FieldWorkOrder_Note_ViewModel.TabbedView = TabbedView;
                        NotesList.Add(FieldWorkOrder_Note_ViewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    ViewModelBase_Manager.RefreshMatchingItems(NotesList, args.NoteID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(NotesList, args.NoteID);
                }
            }
        }

        #region Commands

        public ICommand AddProductCommand
        {
            get
            {
                return new DelegateCommand(async () => 
                {
                });
            }
        }

        public ICommand AddMixCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                });
            }
        }

        /// <summary>
        /// Creates an empty fertilizer row for this operation, saves it, and opens a 600 by 600
        /// editor window on it. The command does not add anything to FieldOperationFertilizers
        /// itself.
        /// </summary>
        public ICommand AddFertilizerWithSeedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (FieldOperation != null)
                    {
                        FieldOperationFertilizer fofs = new FieldOperationFertilizer(dbinfo);
                        fofs.FieldOperationID = FieldOperation.FieldOperationID;
                        // The row is saved before the editor opens, so the editor starts from a
                        // row that already exists in the database.
                        fofs.Save();

                        // The editor gets its own view model built from the saved row, separate
                        // from the list items shown here.
                        FieldOperationFertilizer_Editor_ViewModel fofsvm = new FieldOperationFertilizer_Editor_ViewModel();
                        fofsvm.SetFieldOperationFertilizer(App, clientDeviceUser, fofs);
                        App.DisplayWPFWindow(null, true, "Edit Fertilizer (With Seed)", ResizeMode.CanResizeWithGrip, new FieldOperationFertilizer_Editor_View(), fofsvm, 600, 600);
                    }
                });
            }
        }

        /// <summary>
        /// Same sequence as AddFertilizerWithSeedCommand but for a blend: it saves a new blend row,
        /// then opens a 600 by 600 blend editor that also receives the farm.
        /// </summary>
        public ICommand AddFertilizerBlendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (FieldOperation != null)
                    {

                        FieldOperationBlend fofb = new FieldOperationBlend(dbinfo);
                        fofb.FieldOperationID = FieldOperation.FieldOperationID;
                        fofb.Save();

                        FieldOperationBlend_Editor_ViewModel fofsvm = new FieldOperationBlend_Editor_ViewModel();
                        fofsvm.SetFieldOperationBlend(App, clientDeviceUser, fofb, farm);
                        App.DisplayWPFWindow(null, true, "Edit Fertilizer (Blend)", ResizeMode.CanResizeWithGrip, new FieldOperationBlend_Editor_View(), fofsvm, 600, 600);
                    }
                });
            }
        }

        /// <summary>
        /// Creates and saves an empty note tied to this operation. It does not touch NotesList
        /// directly, so the note appears when On_Note_Event handles its Create event.
        /// </summary>
        public ICommand AddNewCommentCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The farm comes from the operation's CropPlanting, not from the farm field,
                    // and FieldOperation must be set or this line fails.
                    FarmContact farm_contact = Farm_Manager.GetFarmContact(FieldOperation.CropPlanting.Farm, clientDeviceUser.Contact);

                    Note newNote = new Note(dbinfo);
                    newNote.ParentRowID = FieldOperation.FieldOperationID;
                    newNote.NoteType = NoteType.FieldOperationNote;
                    // When the current user has no farm contact on that farm, the note is saved
                    // with Guid.Empty as its author.
                    newNote.FarmContactID = (farm_contact == null ? Guid.Empty : farm_contact.FarmContactID);
                    newNote.Save();
                });
            }
        }

        /// <summary>
        /// Deletes the operation only when the current user has a farm contact on the farm, the
        /// manager says that contact may delete it, and the user confirms. If either check fails,
        /// nothing happens and no message is shown.
        /// </summary>
        public ICommand DeleteFieldOperationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    FarmContact farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
                    if(farmContact != null)
                    { 
                        // The deletion itself also goes through the manager with the same farm
                        // contact ID that was checked here.
                        if (FieldOperation_Manager.DeleteableByFarmContact(FieldOperation, farmContact.FarmContactID))
                        {
                            // Only a Yes answer continues; No or closing the box leaves the
                            // operation in place.
                            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this field operation?", "Confirm Delete!", System.Windows.MessageBoxButton.YesNo);
                            if (result == MessageBoxResult.Yes)
                            {
                                FieldOperation_Manager.DeleteByFarmContact(FieldOperation, farmContact.FarmContactID);
                            }
                        }
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Reloads the operation and shows it again, as the operation's child rows do; the work
        /// order's handler calls it when the operation is saved.
        /// </summary>
        public override void Refresh()
        {
            // The reload comes first so that SetFieldOperation reads the stored values into the
            // display fields and child lists.
            FieldOperation.Reload();
            SetFieldOperation(App, clientDeviceUser, FieldOperation, farm);
        }

        public override void Dispose()
        {
            // Clears all five child lists; base.Dispose runs afterward.
            ViewModelBase_Manager.ClearBindingList(FieldOperationProducts);
            ViewModelBase_Manager.ClearBindingList(FieldOperationFertilizers);
            ViewModelBase_Manager.ClearBindingList(FieldOperationBlends);
            ViewModelBase_Manager.ClearBindingList(NotesList);
            ViewModelBase_Manager.ClearBindingList(FieldOperationSeedRates);

            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {

        }
    }
}
