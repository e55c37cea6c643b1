/*
 * Backs one editable row in the fertilizing-unit template editor and keeps that row in step with
 * the database. LoadFertilizingUnitTemplates stores the template record, its ID and its DBInfo,
 * then pushes Manufacturer, Model and MeterType through their setters. Each setter raises a change
 * notification, reloads the record and saves only when the stored value differs. The Meters child
 * list grows and shrinks from fertilizer-meter notifications on App.crNotificationSource once
 * SubscribeEvents has run. LoadFertilizingUnitTemplates has to run before any setter, command or
 * notification, because they all read fertilizingUnitTemplate, and SubscribeEvents also reads App.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.WindowsAPICodePack.Dialogs;
using NLog;
using Sentry;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns
{
    /// <summary>
    /// Interaction logic for FertilizingUnitTemplateEditor_Row_View.xaml
    /// </summary>
    public partial class FertilizingUnitTemplateEditor_Row_View : UserControl
    {
        public FertilizingUnitTemplateEditor_Row_View()
        {
            InitializeComponent();
        }
    }

    public class FertilizingUnitTemplateEditor_Row_ViewModel : ViewModelBase
    {
        DBInfo dbinfo;
        /// <summary>
        /// ID returns this value, so a row reports Guid.Empty until LoadFertilizingUnitTemplates
        /// copies the template's ID in.
        /// </summary>
        Guid fertilizingUnitTemplateID = Guid.Empty;
        public FertilizingUnitTemplate fertilizingUnitTemplate;
        /// <summary>
        /// Meter rows are added here only by Create notifications for this template, removed by
        /// Destroy notifications, and cleared in Dispose.
        /// </summary>
        public BindingList<FertilizingUnitTemplateEditor_Row_Meter_ViewModel> Meters { get; set; } = new BindingList<FertilizingUnitTemplateEditor_Row_Meter_ViewModel>();
        public override Guid ID { get { return fertilizingUnitTemplateID; } }

        string manufacturer = "";
        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }
            // Reloading before the comparison means the check runs against the stored value rather
            // than an in-memory copy. For example, if the stored value already equals the new
            // text, no Save is issued.
            set
            {
                manufacturer = value;
                // The notification is raised before the record is touched, so bound controls show
                // the new text even if the reload or save that follows throws.
                OnPropertyChanged("Manufacturer");
                fertilizingUnitTemplate.Reload();
                if (fertilizingUnitTemplate.Manufacturer != manufacturer)
                {
                    fertilizingUnitTemplate.Manufacturer = manufacturer;
                    fertilizingUnitTemplate.Save();
                }
            }
        }
        string model = "";
        public string Model
        {
            get
            {
                return model;
            }
            // Follows the same reload, compare and save-on-difference steps as Manufacturer,
            // applied to the Model column.
            set
            {
                model = value;
                OnPropertyChanged("Model");
                fertilizingUnitTemplate.Reload();
                if (fertilizingUnitTemplate.Model != model)
                {
                    fertilizingUnitTemplate.Model = model;
                    fertilizingUnitTemplate.Save();
                }
            }
        }
        string meterType = "";
        public string MeterType
        {
            get
            {
                return meterType;
            }
            // Follows the same reload, compare and save-on-difference steps as Manufacturer.
            // ChooseMeterTypeCommand also routes its choice through here.
            set
            {
                meterType = value;
                OnPropertyChanged("MeterType");
                fertilizingUnitTemplate.Reload();
                if (fertilizingUnitTemplate.MeterType != meterType)
                {
                    fertilizingUnitTemplate.MeterType = meterType;
                    fertilizingUnitTemplate.Save();
                }
            }
        }

        public FertilizingUnitTemplateEditor_Row_ViewModel() { }
        /// <summary>
        /// The record field must be assigned before the three property assignments, because their
        /// setters call Reload and Save on fertilizingUnitTemplate. Because the values come from
        /// that same record, the comparison after Reload normally finds them equal, and nothing is
        /// written back.
        /// </summary>
        public void LoadFertilizingUnitTemplates(CropRecordsApp app, FertilizingUnitTemplate fertilizingunittemplate)
        {
            fertilizingUnitTemplate = fertilizingunittemplate;
            fertilizingUnitTemplateID = fertilizingunittemplate.FertilizingUnitTemplateID;
            dbinfo = fertilizingunittemplate.DBInfo;
            App = app;
            Manufacturer = fertilizingunittemplate.Manufacturer;
            Model = fertilizingunittemplate.Model;
            MeterType = fertilizingunittemplate.MeterType;

            // Each meter linked to this template is handed to SetFertilizerMeterdata. Meters
            // itself is filled by the Create notification handler below.
            foreach (var i in FertilizingUnitTemplate_Manager.FertilizingUnitTemplateFertilizerMeters(fertilizingunittemplate)) {
                SetFertilizerMeterdata(i);
            }
        }

        public void SetFertilizerMeterdata(FertilizingUnitTemplateFertilizerMeter fertunittemplatefertilizermeter)
        {
          
            foreach (var i in FertilizingUnitTemplateFertilizerMeter_Manager.FertilizingUnitTemplateUniqFertilizerMeters(fertunittemplatefertilizermeter))
            {

                if (!i.Obsolete)
                {
                }
            }
        }

        /// <summary>
        /// The getter builds a new command on every read. It only deletes the record; the row
        /// disappears when the parent list's Destroy handler removes rows whose ID matches.
        /// </summary>
        public ICommand DeleteButtonPressed
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    fertilizingUnitTemplate.Delete();
                });
            }
        }

        public ICommand AddMeterInfoPressed
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                });
            }
        }

        /// <summary>
        /// A parameter of any other type, including null, fails the type test and changes nothing.
        /// A combo entry's Text goes through the MeterType setter and is saved if it differs.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseMeterTypeCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        var ucb = viewModelBase as UnLinkedComboBoxTextViewModel;
                        this.MeterType = ucb.Text;
                    }
                });
            }
        }

        /// <summary>
        /// The handler is added only while SubscribedToEvents is false, so repeated calls do not
        /// register it twice, provided the base call sets that flag. The weak event manager means
        /// the notification source does not keep this row alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizingUnitTemplateFertilizerMeter_EventArgs>.AddHandler(App.crNotificationSource, "FertilizingUnitTemplateFertilizerMeter_Event", On_FertilizingUnitTemplateFertilizerMeter_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizingUnitTemplateFertilizerMeter_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizingUnitTemplateFertilizerMeter_Event", On_FertilizingUnitTemplateFertilizerMeter_Event);
            }
            base.UnsubscribeEvents();
        }
        
        /// <summary>
        /// Notifications for other templates are ignored. Create loads the meter by its ID with
        /// this row's DBInfo and adds a child view model unless the meter is marked deleted. Update
        /// changes nothing. Destroy removes child rows matching the meter ID.
        /// </summary>
        public void On_FertilizingUnitTemplateFertilizerMeter_Event(object Source, FertilizingUnitTemplateFertilizerMeter_EventArgs args)
        {
            if (args.FertilizingUnitTemplateID == fertilizingUnitTemplate.FertilizingUnitTemplateID) // This is one that we are tracking
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    var tr = new FertilizingUnitTemplateFertilizerMeter(dbinfo, args.FertilizingUnitTemplateFertilizerMeterID);
                    if (!tr.Deleted)
                    {
                        var trvm = new FertilizingUnitTemplateEditor_Row_Meter_ViewModel();
                        trvm.SetFertilizingUnitTemplateFertilizerMeter(App, tr);
                        Meters.Add(trvm);
                    }
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems(Meters, args.FertilizingUnitTemplateFertilizerMeterID);
                }
            }
        }

        /// <summary>
        /// Child meter rows are cleared before the base class disposes this row.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Meters);
            base.Dispose();
        }

    }
}
