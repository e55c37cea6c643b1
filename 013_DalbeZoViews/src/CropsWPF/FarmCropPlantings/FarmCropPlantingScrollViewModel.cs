/*
 * Drives a twelve-month planting timeline for one farm: LoadData builds one row view model per
 * field of the farm with the window starting at January of the chosen crop year, and ShiftMonths
 * slides that window a month at a time, passing the new range to every row. The month labels, the
 * today marker and the year-boundary line with its two year labels are placed in pixels from
 * CanvasWidth and the start month through FarmCropPlantingViewExtensions. A tri-state
 * SelectAllFields mirrors the rows' selection. Notification events from the app refresh only the
 * row whose planting or field they name. SetData must run before LoadData, ShiftMonths or
 * SubscribeEvents, since they rely on the farm, App and a filled month list.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    [SRDITransient]
    public class FarmCropPlantingScrollViewModel : ViewModelBase
    {
        /// <summary>
        /// Farm whose fields become the rows; set by SetData and read again on every LoadData.
        /// </summary>
        private Farm_Desktop _farm;
        private ObservableCollection<FarmCropPlantingRowViewModel> _farmCropPlantingRowViewModels = new ObservableCollection<FarmCropPlantingRowViewModel>();
        /// <summary>
        /// Holds exactly twelve month abbreviations after LoadData; ShiftMonths overwrites them by
        /// index, so it relies on that count.
        /// </summary>
        private ObservableCollection<string> _visibleMonths = new ObservableCollection<string>();
        private string _areaUnits;
        private int _selectedCropYear;
        private double _canvasWidth;
        private bool? _selectAllFields;
        /// <summary>
        /// First day of the leftmost visible month; the visible window runs twelve months from
        /// here.
        /// </summary>
        private DateOnly _startMonth;

        /// <summary>
        /// Today-marker state, recomputed by SetDateTextPositions and pushed to the view through
        /// explicit notifications rather than through the setters.
        /// </summary>
        bool _todayVisible;
        double _todayTextPosition;
        double _todayLinePosition;

        /// <summary>
        /// Year-boundary line and the label for the year to its right; the line shows only when a
        /// January other than the first visible month falls inside the window.
        /// </summary>
        bool _yearVisible;
        double _yearLinePosition;
        double _currentYearTextPosition;
        string _currentYearText;

        bool _previousYearVisible;
        double _previousYearTextPosition;
        string _previousYearText;

        ICommand _shiftLeftCommand;
        ICommand _shiftRightCommand;

        /// <summary>
        /// Container that supplies a new row view model for each field.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(FarmCropPlantingScrollView);
        }

        /// <summary>
        /// Each shift command is created once on first access and then reused; each moves the
        /// window by one month.
        /// </summary>
        public ICommand ShiftLeftCommand => _shiftLeftCommand ?? (_shiftLeftCommand = new CropRecordsWPF.DelegateCommand(() =>
                                    {
                                        ShiftMonths(-1);
                                    }));

        public ICommand ShiftRightCommand => _shiftRightCommand ?? (_shiftRightCommand = new CropRecordsWPF.DelegateCommand(() =>
        {
            ShiftMonths(1);
        }));

        public double CurrentYearTextPosition
        {
            get => _currentYearTextPosition;
            set => SetProperty(ref _currentYearTextPosition, value);
        }

        public string CurrentYearText
        {
            get => _currentYearText;
            set => SetProperty(ref _currentYearText, value);
        }

        public bool PreviousYearVisible
        {
            get => _previousYearVisible;
            set => SetProperty(ref _previousYearVisible, value);
        }

        public double PreviousYearTextPosition
        {
            get => _previousYearTextPosition;
            set => SetProperty(ref _previousYearTextPosition, value);
        }

        public string PreviousYearText
        {
            get => _previousYearText;
            set => SetProperty(ref _previousYearText, value);
        }

        public double YearLinePosition 
        {
            get => _yearLinePosition;
            set => SetProperty(ref _yearLinePosition, value);
        }

        public bool YearVisible 
        { 
            get => _yearVisible;
            set => SetProperty(ref _yearVisible, value);
        }

        public double TodayLinePosition
        {
            get => _todayLinePosition;
            set => SetProperty(ref _todayLinePosition, value);
        }

        public double TodayTextPosition
        {
            get => _todayTextPosition;
            set => SetProperty(ref _todayTextPosition, value);
        }

        public bool TodayVisible
        {
            get => _todayVisible;
            set => SetProperty(ref _todayVisible, value);
        }

        /// <summary>
        /// Computed from the rows on every read rather than taken from the backing field. Setting
        /// it pushes the value to every row, with null treated as false. Each row's IsSelected
        /// change then re-raises this property through the handler added in LoadData.
        /// </summary>
        public bool? SelectAllFields
        {
            get => GetSelectedState();
            set
            {
                UpdateSelected(value);
                SetProperty(ref _selectAllFields, value);
            }
        }

        public DateOnly StartMonth
        {
            get => _startMonth;
            set
            {
                SetProperty(ref _startMonth, value);
            }
        }

        /// <summary>
        /// Every width change re-places the today and year markers, because all their positions
        /// scale with the width.
        /// </summary>
        public double CanvasWidth
        {
            get => _canvasWidth;
            set
            {
                SetProperty(ref _canvasWidth, value);
                SetDateTextPositions();
            }
        }

        public ObservableCollection<FarmCropPlantingRowViewModel> FarmCropPlantingRowViewModels
        {
            get => _farmCropPlantingRowViewModels;
            set => SetProperty(ref _farmCropPlantingRowViewModels, value);
        }

        public ObservableCollection<string> VisibleMonths
        {
            get => _visibleMonths;
            set => SetProperty(ref _visibleMonths, value);
        }

        public FarmCropPlantingScrollViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            HeaderText = "Farm Crop Plantings";
        }

        

        /// <summary>
        /// Stores the farm, its area-unit abbreviation and App before loading, because LoadData
        /// reads the farm and passes all three into each row.
        /// </summary>
        public void SetData(TabbedView_ViewModel tabbedView, CropRecordsApp app, Farm_Desktop farm, int selectedCropYear)
        {
            _farm = farm;
            _areaUnits = AcresConverter.AcresUnitAbbreviation(farm.AcresUnit);
            App = app;
            LoadData(tabbedView, selectedCropYear);
        }

        public void LoadData(TabbedView_ViewModel tabbedView,int selectedCropYear)
        {
            // Only the first non-null tabbed view is kept; later calls reuse it.
            if (TabbedView == null)
            {
                TabbedView = tabbedView;
            }

            // Rows and month labels are rebuilt from scratch on every load.
            _farmCropPlantingRowViewModels.Clear();
            _visibleMonths.Clear();
            _selectedCropYear = selectedCropYear;
            // Written to the field directly, so a reload raises no StartMonth notification.
            _startMonth = new DateOnly(selectedCropYear, 1, 1);

            for (int i = 0; i < 12; i++)
            {
                _visibleMonths.Add(_startMonth.AddMonths(i).ToString("MMM"));
            }

            // Each field gets its own row view model, set up with the same start month so all rows
            // share one time axis.
            foreach (var field in _farm.Fields())
            {
                var viewModel = _serviceProvider.GetRequiredService<FarmCropPlantingRowViewModel>();
                viewModel.SetData(TabbedView, App, field, _farm, selectedCropYear, _areaUnits, _startMonth);

                // Keeps the header check box in step with the rows: any row's selection change
                // makes the view re-read SelectAllFields.
                viewModel.PropertyChanged += (_, args) =>
                {
                    if (args.PropertyName == "IsSelected")
                    {
                        RaisePropertyChanged(nameof(SelectAllFields));
                    }
                };
                _farmCropPlantingRowViewModels.Add(viewModel);
            }

            // Lets the view rebind the rebuilt rows and re-read the width after a reload.
            RaisePropertyChanged(nameof(FarmCropPlantingRowViewModels));
            RaisePropertyChanged(nameof(CanvasWidth));
            SetDateTextPositions();
        }

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // Handlers are registered weakly on the app's notification source, only when not
                // already subscribed; App must already be set by SetData.
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.AddHandler(App.crNotificationSource, "CropPlantingVariety_Event", OnCropPlantingVarietyEvent);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.AddHandler(App.crNotificationSource, "CropPlanting_Event", OnCropPlantingEvent);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                // Passes the same handler delegates as SubscribeEvents so WeakEventManager can
                // find and remove them.
                WeakEventManager<CREventSource, CropPlantingVariety_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlantingVariety_Event", OnCropPlantingVarietyEvent);
                WeakEventManager<CREventSource, CropPlanting_EventArgs>.RemoveHandler(App.crNotificationSource, "CropPlanting_Event", OnCropPlantingEvent);
            }
            base.UnsubscribeEvents();
        }

        public List<Field> GetSelectedFields()
        {
            // Fields come back in row order, which follows the order of the farm's Fields().
            return _farmCropPlantingRowViewModels.Where(x => x.IsSelected).Select(x => x.GetField()).ToList();
        }

        private void OnCropPlantingVarietyEvent(object sender, CropPlantingVariety_EventArgs e)
        {
            // Only the first row that owns the planting is refreshed; an unknown planting ID does
            // nothing.
            var viewModel = _farmCropPlantingRowViewModels.FirstOrDefault(x => x.HasMatchingCropPlanting(e.CropPlantingID));

            if (viewModel == null)
            {
                return;
            }

            viewModel.SetCropPlantingRowItems();
        }

        private void OnCropPlantingEvent(object sender, CropPlanting_EventArgs e)
        {
            // Matched by field ID, so planting changes on a field that has no row here are
            // ignored.
            var viewModel = _farmCropPlantingRowViewModels.FirstOrDefault(x => x.IsMatchingField(e.FieldID));

            if (viewModel == null)
            {
                return;
            }

            viewModel.SetCropPlantingRowItems();
        }

        

        private void UpdateSelected(bool? value)
        {
            foreach(var viewModel in _farmCropPlantingRowViewModels)
            {
                viewModel.IsSelected = value ?? false;
            }
        }

        private bool? GetSelectedState()
        {
            // Three rows with one selected give null (mixed). With no rows, the count is zero and
            // the first test returns false.
            var selectedCount = _farmCropPlantingRowViewModels.Count(i => i.IsSelected);
            if (selectedCount == 0)
            {
                return false;
            }
            if (selectedCount == _farmCropPlantingRowViewModels.Count)
            {
                return true;
            }
            else
            {
                return null;
            }
        }
        private void SetDateTextPositions()
        {
            var today = DateOnly.FromDateTime(DateTime.Today);
            // Dates outside the window are clamped to its edges, so the today line sits at an edge
            // even while TodayVisible is false.
            _todayLinePosition = FarmCropPlantingViewExtensions.GetStartPosition(today, _canvasWidth, _startMonth);
            _todayTextPosition = _todayLinePosition - 20;
            _todayVisible = FarmCropPlantingViewExtensions.IsTodayVisible(today, _startMonth);
            RaisePropertyChanged(nameof(TodayVisible));
            RaisePropertyChanged(nameof(TodayLinePosition));
            RaisePropertyChanged(nameof(TodayTextPosition));

            // Example: a start of 2024-07-01 and width 730 give LineYear 2025. Jan 1 2025 is 184
            // days in, and 184/366*730 rounds to 367, so the line sits at 366, "2024" at 163.5 and
            // "2025" at 367 + 181.5 - 20 = 528.5.
            var LineYear = GetLineYearBetweenMonths(_startMonth);

            if (LineYear.HasValue)
            {
                var startPosition = FarmCropPlantingViewExtensions.GetStartPosition(new DateOnly(LineYear.Value, 1, 1), _canvasWidth, _startMonth);
                
                _yearLinePosition = startPosition - 1;
                _yearVisible = true;
                _previousYearText = (LineYear.Value - 1).ToString();
                // Each year label is centred in its own segment of the canvas and then moved 20 to
                // the left.
                _previousYearTextPosition = (startPosition / 2) - 20;
                _previousYearVisible = true;

                _currentYearText = LineYear.Value.ToString();
                _currentYearTextPosition = startPosition + 
                    ((_canvasWidth - startPosition)/2) - 20;
            }
            else
            {
                // A window starting in January has no boundary, so one year label is centred. The
                // previous-year text and position keep their old values but are hidden.
                _currentYearText = _startMonth.Year.ToString();
                _currentYearTextPosition = (_canvasWidth / 2) - 20;
                _previousYearVisible = false;

                _yearVisible = false;
            }

            RaisePropertyChanged(nameof(YearVisible));
            RaisePropertyChanged(nameof(YearLinePosition));
            RaisePropertyChanged(nameof(CurrentYearText));
            RaisePropertyChanged(nameof(CurrentYearTextPosition));
            RaisePropertyChanged(nameof(PreviousYearVisible));
            RaisePropertyChanged(nameof(PreviousYearText));
            RaisePropertyChanged(nameof(PreviousYearTextPosition));
        }

        private void ShiftMonths(int offset)
        {
            // The commands pass -1 or 1. AddMonths rolls the year, so January minus one becomes
            // December of the year before.
            _startMonth = _startMonth.AddMonths(offset);
            
            // visible months
            for(int i = 0; i < 12; i++)
            {
                // Labels are replaced in place rather than cleared, so the same twelve bound items
                // remain.
                _visibleMonths[i] = _startMonth.AddMonths(i).ToString("MMM");
            }
            // First day of the last visible month, not the last day of the window.
            DateOnly endDate = _startMonth.AddMonths(11);

            // Shift all crop plantings
            foreach(var vm in _farmCropPlantingRowViewModels)
            {
                vm.UpdateVisibleMonths(_startMonth, endDate, offset);
            }

            SetDateTextPositions();

            // Raised after the rows and markers are updated. The parent view model listens for it
            // to keep its crop-year selection on the window's start year.
            RaisePropertyChanged(nameof(StartMonth));
            
            
        }

        private int? GetLineYearBetweenMonths(DateOnly startMonth)
        {
            // Checks each adjacent pair of visible months for a December followed by a January and
            // returns that January's year. A January start gives null, because its next January
            // would be at index 12. A start of December 2024 returns 2025 at i = 1.
            for (int i = 1; i < 12; i++)
            {
                DateOnly previousMonth = startMonth.AddMonths(i);
                if (startMonth.AddMonths(i - 1).Month == 12 && previousMonth.Month == 1)
                {
                    return previousMonth.Year;
                }
            }
            
            return null;
        }

    }
}
