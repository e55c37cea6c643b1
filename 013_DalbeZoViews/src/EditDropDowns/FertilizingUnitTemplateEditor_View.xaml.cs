/*
 * Hosts the list of fertilizing-unit templates and the meter-type choices offered to each row. The
 * view model receives a CRDataContext through its constructor, and SetApp must then be called.
 * SetApp assigns App and runs LoadData, which builds one row view model per template and refills
 * MeterTypes. After that, the list follows FertilizingUnitTemplate notifications: AddCommand only
 * saves a new record, and its row appears when the Create notification arrives. Rows are added or
 * removed by notifications, but not refreshed on Update.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns
{
    /// <summary>
    /// Interaction logic for FertilizingUnitTemplateEditor_View.xaml
    /// </summary>
    public partial class FertilizingUnitTemplateEditor_View : UserControl
    {
        public FertilizingUnitTemplateEditor_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FertilizingUnitTemplateEditor_ViewModel : ViewModelBase
    {
        private readonly CRDataContext _dataContext;
        public BindingList<FertilizingUnitTemplateEditor_Row_ViewModel> FertilizingUnitTemplates { get; set; } = new BindingList<FertilizingUnitTemplateEditor_Row_ViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> MeterTypes { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();


        /// <summary>
        /// Tells the hosting framework which control displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FertilizingUnitTemplateEditor_View);
        }

        public FertilizingUnitTemplateEditor_ViewModel(CRDataContext dataContext)
        {
            _dataContext = dataContext;
            HeaderText = "Fertilizer Units";
        }

        /// <summary>
        /// App is assigned before LoadData because every row built there receives App.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();
        }

        /// <summary>
        /// The rows are rebuilt from scratch: the list is emptied and then refilled in the order
        /// the manager returns templates for the user database.
        /// </summary>
        public void LoadData()
        {
            FertilizingUnitTemplates.Clear();
            // The loop variable holds each fertilizing-unit template in turn.
            foreach (FertilizingUnitTemplate financialProgram in FertilizingUnitTemplate_Manager.FertilizingUnitTemplates(_dataContext.UserDBInfo))
            {
                FertilizingUnitTemplateEditor_Row_ViewModel editor_Row_ViewModel = new FertilizingUnitTemplateEditor_Row_ViewModel();
                editor_Row_ViewModel.LoadFertilizingUnitTemplates(App, financialProgram);
                FertilizingUnitTemplates.Add(editor_Row_ViewModel);
            }

            GetMeterTypes();

          
        }

        /// <summary>
        /// The combo entries are rebuilt, not merged, so calling this twice does not duplicate
        /// meter types.
        /// </summary>
        public void GetMeterTypes()
        {
            ViewModelBase_Manager.ClearBindingList(MeterTypes);
            foreach (CropRecordsClientDB.FertilizerMeterType fe in FertilizerMeterType_Manager.FertilizerMeterTypes(_dataContext.UserDBInfo, false))
            {
                // Each meter-type name is wrapped as a combo text item. A row's
                // ChooseMeterTypeCommand accepts exactly this type and copies its Text.
                MeterTypes.Add(new UnLinkedComboBoxTextViewModel(fe.MeterType));
            }
        }

        /// <summary>
        /// A new, blank template is saved and is not added to the list here. The Create branch of
        /// On_FertilizingUnitTemplate_Event adds it when the notification comes back.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    FertilizingUnitTemplate fup = new FertilizingUnitTemplate(_dataContext.UserDBInfo);
                    fup.Save();
                });
            }
        }

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // The handler is registered only once while SubscribedToEvents is false. The weak
                // registration lets this view model be collected without unsubscribing.
                WeakEventManager<CREventSource, FertilizingUnitTemplate_EventArgs>.AddHandler(App.crNotificationSource, "FertilizingUnitTemplate_Event", On_FertilizingUnitTemplate_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FertilizingUnitTemplate_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizingUnitTemplate_Event", On_FertilizingUnitTemplate_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Create reloads the template by ID and skips it if it is marked deleted. Update changes
        /// nothing. Destroy removes rows whose ID matches; row ID is the template ID set during
        /// loading.
        /// </summary>
        public void On_FertilizingUnitTemplate_Event(object Source, FertilizingUnitTemplate_EventArgs args)
        {
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                FertilizingUnitTemplate fus = new FertilizingUnitTemplate(_dataContext.UserDBInfo, args.FertilizingUnitTemplateID);
                if (!fus.Deleted)
                {
                    FertilizingUnitTemplateEditor_Row_ViewModel a = new FertilizingUnitTemplateEditor_Row_ViewModel();
                    a.LoadFertilizingUnitTemplates(App, fus);
                    FertilizingUnitTemplates.Add(a);
                }
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                ViewModelBase_Manager.RemoveMatchingItems(FertilizingUnitTemplates, args.FertilizingUnitTemplateID);
            }
        }

        /// <summary>
        /// Row view models are cleared before base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizingUnitTemplates);
            base.Dispose();
        }
    }
}
