/*
 * Lists every crop planting of one field, newest start date first, as row view models in a
 * BindingList. SetField disposes the old rows and rebuilds the list. After that, notification
 * events keep it current: variety events reload rows with a matching planting ID, and Create
 * events for this field append a row. Dispose empties the list, disposing each row, before the
 * base cleanup runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using OxyPlot;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory
{
    public class FieldCropPlantingsHistoryViewModel : ViewModelBase
    {
        #region Properties
        Farm_Desktop _farm;
        Field _field;
        private string _assignedAcres = "";
        string _fieldName;
        string _acresUnitHeading;
        /// <summary>
        /// The BindingList raises ListChanged on each add and remove, which the bound view follows.
        /// </summary>
        BindingList<FieldCropPlantingsHistoryRowViewModel> _cropPlantingViewModels;

        public override Type WPFViewType() => typeof(FieldCropPlantingsHistoryView);
        public string AssignedAcres
        {
            get => _assignedAcres;
            set => SetProperty(ref _assignedAcres, value);
        }

        public string FieldName
        {
            get => _fieldName;
            set => SetProperty(ref _fieldName, value);
        }

        public string AcresUnitHeading
        {
            get => _acresUnitHeading;
            set => SetProperty(ref _acresUnitHeading, value);
        }

        public BindingList<FieldCropPlantingsHistoryRowViewModel> CropPlantingViewModels
        {
            get => _cropPlantingViewModels;
            set => SetProperty(ref _cropPlantingViewModels, value);
        }

        /// <summary>
        /// Zero rows gives "Add Crop"; one or more gives the splitting text. The change notice is
        /// raised only at the end of SetField, so rows added or removed later do not refresh this
        /// text.
        /// </summary>
        public string AddCropsButtonText
        {
            get
            {
                if (CropPlantingViewModels.Count == 0)
                {
                    return "Add Crop";
                }
                return "Add Crop (Splitting Field)";
            }
        }

        #endregion Properties

        public FieldCropPlantingsHistoryViewModel()
        {
            _fieldName = "";
            // Created here so Count is valid before SetField runs.
            CropPlantingViewModels = new BindingList<FieldCropPlantingsHistoryRowViewModel>();
        }

        public void SetField(CropRecordsApp app, Farm_Desktop farm, Field field)
        {
            App = app;

            HeaderText = "Crop History-" + field.FieldName;

            // Rows are taken from the front and disposed one at a time, so a repeated SetField
            // starts from an empty list.
            while (CropPlantingViewModels.Count > 0)
            {
                FieldCropPlantingsHistoryRowViewModel viewModel = CropPlantingViewModels[0];
                CropPlantingViewModels.RemoveAt(0);
                viewModel.Dispose();
            }
            _farm = farm;
            _field = field;
            AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit);
            List<CropPlanting> cropPlantingList = FieldManager.CropPlantings(field);
            // Ordered by StartDate descending, so the latest planting is the first row.
            var orderedCropPlantings = cropPlantingList.OrderByDescending(x => x.StartDate);

            foreach (CropPlanting cropPlanting in orderedCropPlantings)
            {
                FieldCropPlantingsHistoryRowViewModel fieldCropPlantingsHistoryRowViewModel = new FieldCropPlantingsHistoryRowViewModel();
                fieldCropPlantingsHistoryRowViewModel.SetCropPlanting(App, field, cropPlanting);
                CropPlantingViewModels.Add(fieldCropPlantingsHistoryRowViewModel);
            }
            OnPropertyChanged(nameof(AddCropsButtonText));
        }

        /// <summary>
        /// A new DelegateCommand is built on every read of this property.
        /// </summary>
        public ICommand DoneCommand => new DelegateCommand(async () =>
        {
            CloseParentWindow();
            await Task.CompletedTask;
        });

        /// <summary>
        /// Only removes the row from the list; the row is not disposed here.
        /// </summary>
        internal void RemoveChildViewModel(FieldCropPlantingsHistoryRowViewModel childRowViewModel)
        {
            CropPlantingViewModels.Remove(childRowViewModel);
        }

        /// <summary>
        /// The SubscribedToEvents check keeps both handlers from being added twice.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.AddHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlantingVariety_Event", On_CropPlantingVariety_Event);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", On_CropPlanting_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// There is no field filter here; the ID match alone decides which rows reload, and IDs
        /// from other fields match no row.
        /// </summary>
        public void On_CropPlantingVariety_Event(object source, CropPlantingVariety_EventArgs args)
        {
            UpdateRowsMatchingCropPlantingId(args.CropPlantingID);
        }

        public void On_CropPlanting_Event(object source, CropPlanting_EventArgs args)
        {
            // Only Create events for this field add a row; updates and deletes of plantings are
            // ignored here.
            if (args.FieldID != _field.FieldID) return;
            if (args.EventTypeVerb != CREventTypeVerb.Create) return;

            // The planting is built from the navigation state's dbinfo and the event's ID. The row
            // is appended at the end rather than placed by start date.
            CropPlanting cp = new CropPlanting(App.NavigationState.dbinfo, args.CropPlantingID);
            FieldCropPlantingsHistoryRowViewModel viewModel = new FieldCropPlantingsHistoryRowViewModel();
            viewModel.SetCropPlanting(App, _field, cp);
            CropPlantingViewModels.Add(viewModel);
        }

        /// <summary>
        /// Each row is removed and then disposed, in list order, before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            while (CropPlantingViewModels.Count > 0)
            {
                FieldCropPlantingsHistoryRowViewModel viewModel = CropPlantingViewModels[0];
                CropPlantingViewModels.RemoveAt(0);
                viewModel.Dispose();
            }
            base.Dispose();
        }

        private void UpdateRowsMatchingCropPlantingId(Guid cropPlantingId)
        {
            // Reload runs SetCropPlanting again on each row's stored CropPlanting object, so the
            // new text reflects that object's current values.
            var affectedRows = CropPlantingViewModels.Where(t => t.CropPlantingID == cropPlantingId);
            foreach (var row in affectedRows)
            {
                row.Reload();
            }
        }
    }
}
