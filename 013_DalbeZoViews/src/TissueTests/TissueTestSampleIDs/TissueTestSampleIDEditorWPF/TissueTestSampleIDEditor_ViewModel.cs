/*
 * View model that lists and edits the tissue test sample names of one field. SetField stores the
 * field and sets the header, then loads the field-area choices before the sample names, because
 * each sample name view model receives a copy of those choices. AddAction only saves a new record.
 * The list changes only through On_TissueTestSampleName_Event, which adds or removes view models
 * as create and destroy notifications for this field arrive. SubscribeEvents registers that
 * handler through a weak event manager, and UnsubscribeEvents removes it.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDEditorWPF
{
    [SRDITransient()]
    public class TissueTestSampleIDEditor_ViewModel : ViewModelBase
    {
        private Field _field = null;
        /// <summary>
        /// Taken from the field in SetField and used to load the field areas.
        /// </summary>
        private DBInfo dbinfo;

        public override Type WPFViewType()
        {
            return typeof(TissueTestSampleIDEditorView);
        }

        public BindingList<TissueTestSampleIDEditor_SampleName_ViewModel> SampleNameViewModels { get; set; } = new BindingList<TissueTestSampleIDEditor_SampleName_ViewModel>();
        /// <summary>
        /// A private choice list handed, as copies, to each sample name view model;
        /// LoadTissueTestFieldAreas always puts the None entry first.
        /// </summary>
        private BindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel> TissueTestFieldAreaViewModels { get; set; } = new BindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel>();

        private bool fieldSelected = false;
        public bool FieldSelected
        {
            get
            {
                return fieldSelected;
            }
            set
            {
                fieldSelected = value;
                RaisePropertyChanged("FieldSelected");
                // NoFieldSelected is derived from the same flag, so its change is announced here
                // too.
                RaisePropertyChanged("NoFieldSelected");
            }
        }

        public bool NoFieldSelected
        {
            get
            {
                return !fieldSelected;
            }
        }

        private string fieldName;
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        public void SetField(CropRecordsApp app, Field field)
        {
            this.App = app;

            _field = field;
            // A field with an empty ID counts as not found for the header, but it is still stored
            // and later sets FieldSelected to true.
            if (_field != null && _field.FieldID != Guid.Empty)
            {
                HeaderText = "Sample IDs For Field: " + _field.FieldName;
            }
            else
            {
                HeaderText = "Sample IDs For Field: Not Found";
            }

            // FieldName gets the whole header text, for example "Sample IDs For Field: North", not
            // just the field's name.
            this.FieldName = HeaderText;
            // A null field leaves dbinfo null, as the header branch above allows for.
            this.dbinfo = _field?.DBInfo;

            // Areas must load first, since LoadFieldData hands a copy of them to every sample view
            // model.
            LoadTissueTestFieldAreas();
            LoadFieldData();
        }

        private void LoadTissueTestFieldAreas()
        {
            ViewModelBase_Manager.ClearBindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel>(TissueTestFieldAreaViewModels);
            List<TissueTestFieldArea> tissueTestFieldAreas = dbinfo != null ? Common.TissueTestFieldAreas(dbinfo) : new List<TissueTestFieldArea>();
            // A None entry with an empty ID heads the list, so with no DBInfo the list holds only
            // that entry.
            TissueTestFieldAreaViewModels.Add(new TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel() { TissueTestFieldAreaID = Guid.Empty, FieldArea = "None" });
            foreach (TissueTestFieldArea tissueTestFieldArea in tissueTestFieldAreas)
            {
                TissueTestFieldAreaViewModels.Add(new TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel() { TissueTestFieldAreaID = tissueTestFieldArea.TissueTestFieldAreaID, FieldArea = tissueTestFieldArea.FieldArea });
            }
        }

        private void LoadFieldData()
        {
            ViewModelBase_Manager.ClearBindingList<TissueTestSampleIDEditor_SampleName_ViewModel>(SampleNameViewModels);
            if (_field != null)
            {
                List<TissueTestSampleNameAndFieldArea_Stub> stubs = FieldManager.TissueTestSampleNamesAndFieldAreas(_field, true);

                foreach (TissueTestSampleNameAndFieldArea_Stub stub in stubs)
                {
                    TissueTestSampleIDEditor_SampleName_ViewModel viewModel = new TissueTestSampleIDEditor_SampleName_ViewModel();
                    // ToList gives each view model its own list, so later rebuilds of
                    // TissueTestFieldAreaViewModels do not change lists already handed out.
                    viewModel.SetTissueTestSampleNameStub(App, stub, TissueTestFieldAreaViewModels.ToList());
                    SampleNameViewModels.Add(viewModel);
                }
            }

            // Set after loading, so a null field shows the no-field state with an empty list.
            FieldSelected = _field != null;
        }

        private ICommand addCommand = null;
        public ICommand AddCommand
        {
            get
            {
                // The command is created once and cached, so bindings see the same instance.
                return addCommand ??= new DelegateCommand(AddAction);
            }
        }
        void AddAction()
        {
            // Requires a field to be set. The new record carries only the field ID and appears in
            // the list only when its Create event reaches the handler.
            TissueTestSampleName tissueTestSampleName = new TissueTestSampleName(_field.DBInfo) { FieldID = _field.FieldID };
            tissueTestSampleName.Save();
        }

        public override void SubscribeEvents()
        {
            // The flag check keeps the handler from being registered twice, and the weak manager
            // keeps the event source from holding this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, TissueTestSampleName_EventArgs>.AddHandler(App.crNotificationSource, "TissueTestSampleName_Event", On_TissueTestSampleName_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, TissueTestSampleName_EventArgs>.RemoveHandler(App.crNotificationSource, "TissueTestSampleName_Event", On_TissueTestSampleName_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Events for other fields, or events that arrive when no field is set, are ignored.
        /// </summary>
        public void On_TissueTestSampleName_Event(object Source, TissueTestSampleName_EventArgs args)
        {
            if (_field != null && args.FieldID == _field.FieldID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // A Create for an ID already listed is skipped, so a duplicate notification
                    // adds no second row; otherwise the record is loaded by ID and wrapped in a
                    // new view model.
                    if (!SampleNameViewModels.Any(t => t.TissueTestSampleNameID == args.TissueTestSampleNameID))
                    {
                        TissueTestSampleName tissueTestSampleName = new TissueTestSampleName(_field.DBInfo, args.TissueTestSampleNameID);
                        TissueTestSampleIDEditor_SampleName_ViewModel viewModel = new TissueTestSampleIDEditor_SampleName_ViewModel();
                        viewModel.SetTissueTestSampleName(App, tissueTestSampleName, TissueTestFieldAreaViewModels.ToList());
                        SampleNameViewModels.Add(viewModel);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    if (SampleNameViewModels.Any(t => t.TissueTestSampleNameID == args.TissueTestSampleNameID))
                    {
                        // ToList snapshots the matches so that removing from SampleNameViewModels
                        // does not disturb the enumeration; each removed view model is disposed.
                        foreach (TissueTestSampleIDEditor_SampleName_ViewModel viewModel in SampleNameViewModels.Where(t => t.TissueTestSampleNameID == args.TissueTestSampleNameID).ToList())
                        {
                            SampleNameViewModels.Remove(viewModel);
                            viewModel.Dispose();
                        }
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Both lists are cleared before the base disposal.
            ViewModelBase_Manager.ClearBindingList<TissueTestSampleIDEditor_SampleName_ViewModel>(SampleNameViewModels);
            ViewModelBase_Manager.ClearBindingList<TissueTestSampleIDEditor_TissueTestFieldArea_ViewModel>(TissueTestFieldAreaViewModels);

            base.Dispose();
        }
    }
}
