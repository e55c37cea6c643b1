/*
 * Represents one field's row in a farm planting timeline, holding an item view model for each
 * displayed crop planting. SetData must run first, because it stores the field and settings and
 * builds the initial rows, and the other methods read the field or its sorted plantings. When the
 * timeline scrolls, UpdateVisibleMonths shifts every row and shows or hides it by date overlap. It
 * also adds rows for plantings that start or end in the newly revealed month. The two commands
 * open the field's planting history or planting editor, either as a tab or as a separate window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DalbeZo.Views.CropsWPF.FieldCropPlantings;
using DalbeZo.Views.CropsWPF.FieldCropPlantingsHistory;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using FieldCropPlantingsView = DalbeZo.Views.CropsWPF.FieldCropPlantings.FieldCropPlantingsView;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    [SRDITransient]
    public class FarmCropPlantingRowViewModel : ViewModelBase
    {
        #region Fields
        
        private readonly FieldCropPlantingsHistoryViewTabNavigator _fieldCropPlantingsHistoryViewTabNavigator;
        private readonly FieldCropPlantingsViewTabNavigator _fieldCropPlantingsViewTabNavigator;
        
        /// <summary>
        /// Rows stay in this collection once created, because scrolling hides rather than removes
        /// them.
        /// </summary>
        private ObservableCollection<FarmCropPlantingRowItemViewModel> _cropPlantingRowItemViewModels = [];
        private ClientDeviceUser _clientDeviceUser;
        private List<ICropPlanting> _cropPlantings;
        private Field _field;
        private Farm_Desktop _farm;
        private string _areaUnits;
        private string _fieldName;
        private bool _isSelected;
        private DateOnly _startMonth;
        private int _selectedCropYear;
        private ICommand _editCommand;
        private ICommand _historyCommand;

        #endregion

        #region Constructors

        public FarmCropPlantingRowViewModel(
            FieldCropPlantingsHistoryViewTabNavigator fieldCropPlantingsHistoryViewTabNavigator, 
            FieldCropPlantingsViewTabNavigator fieldCropPlantingsViewTabNavigator)
        {
            _fieldCropPlantingsHistoryViewTabNavigator = fieldCropPlantingsHistoryViewTabNavigator;
            _fieldCropPlantingsViewTabNavigator = fieldCropPlantingsViewTabNavigator;
        }

        public override Type WPFViewType()
        {
            return typeof(FarmCropPlantingRowView);
        }

        #endregion

        #region Properties

        public ObservableCollection<FarmCropPlantingRowItemViewModel> CropPlantingRowItemViewModels
        {
            get => _cropPlantingRowItemViewModels;
            set => SetProperty(ref _cropPlantingRowItemViewModels, value);
        }

        public string FieldName
        {
            get => _fieldName;
            set => SetProperty(ref _fieldName, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// _fieldName is written directly and announced with one change notification after the rows
        /// are built. The start month decides which plantings get initial rows.
        /// </summary>
        public void SetData(TabbedView_ViewModel tabbedView, CropRecordsApp app, Field field, Farm_Desktop farm, 
            int selectedCropYear, string areaUnits, DateOnly startMonth)
        {
            App = app;
            TabbedView = tabbedView;
            _clientDeviceUser = app.Data.SelectedClientDeviceUser;
            _field = field;
            _fieldName = field.FieldName;
            _farm = farm;
            _selectedCropYear = selectedCropYear;
            _startMonth = startMonth;
            _areaUnits = areaUnits;

            SetCropPlantingRowItems();
            RaisePropertyChanged(nameof(FieldName));
        }

        public void SetCropPlantingRowItems()
        {
            // Plantings are re-read from the field and sorted by start date on each call, so
            // calling this again rebuilds all rows from scratch.
            _cropPlantings = _field.ICropPlantings().OrderBy(x => x.StartDate).ToList();
            _cropPlantingRowItemViewModels.Clear();

            // Rows are first built only for plantings that overlap the year of the first
            // visible month.
            foreach (var cropPlanting in _cropPlantings.Where(x => x.StartDate.Year <= _startMonth.Year
                                                                   && x.EndDate.Year >= _startMonth.Year))
            {
                // A planting spanning 2023 to 2025 qualifies for any start month in 2024. New rows
                // start visible.
                _cropPlantingRowItemViewModels.Add(
                    new FarmCropPlantingRowItemViewModel(cropPlanting, _field.AcresNominal, _areaUnits, _startMonth));
            }
            
            RaisePropertyChanged(nameof(CropPlantingRowItemViewModels));
        }

        /// <summary>
        /// An offSet of 1 means the window moved forward, so endMonth is the newly revealed month;
        /// any other value treats startMonth as revealed. The crop year follows the start month's
        /// year, and EditCommand passes it on.
        /// </summary>
        public void UpdateVisibleMonths(DateOnly startMonth, DateOnly endMonth, int offSet)
        {
            _startMonth = startMonth;

            if (_selectedCropYear != startMonth.Year)
            {
                _selectedCropYear = _startMonth.Year;
            }

            var newVisibleMonth = offSet == 1 ? endMonth : startMonth;

            // Only plantings that start or end in the revealed month are candidates for new rows.
            // Any that already has a row is dropped from the list in the loop below, matched by
            // CropPlantingID.
            var newlyVisibleCropPlantingsList = 
                _cropPlantings.Where(x => (x.StartDate.Year == newVisibleMonth.Year 
                                          && x.StartDate.Month == newVisibleMonth.Month)
                                          || (x.EndDate.Year == newVisibleMonth.Year 
                                              && x.EndDate.Month == newVisibleMonth.Month))
                                        .OrderBy(x => x.StartDate)
                                        .ToList();
            
            foreach (var row in CropPlantingRowItemViewModels)
            {
                var cropPlanting = newlyVisibleCropPlantingsList.FirstOrDefault(x => x.CropPlantingID == row.CropPlantingId);
                if (cropPlanting != null) newlyVisibleCropPlantingsList.Remove(cropPlanting);

                row.UpdateVisibleMonth(startMonth);

                // Visibility is a range overlap with the window, so a planting ending exactly on
                // startMonth still shows.
                if (row.StartDate <= endMonth && row.EndDate >= startMonth)
                {
                    row.Show();
                }
                else
                {
                    row.Hide();
                }
            }

            // Going forward, new rows are appended at the end. Going back, they are inserted at
            // indices 0, 1 and so on, so new plantings A and B (A starting first) end up as A, B
            // ahead of all existing rows.
            for (var i = 0; i < newlyVisibleCropPlantingsList.Count; i++)
            {
                var cropPlanting = newlyVisibleCropPlantingsList[i];
                var newRow = new FarmCropPlantingRowItemViewModel(cropPlanting, _field.AcresNominal, _areaUnits, _startMonth);

                var insertPosition = offSet == 1 ? CropPlantingRowItemViewModels.Count : i;

                CropPlantingRowItemViewModels.Insert(insertPosition, newRow);
            }
        }
        
        public Field GetField()
        {
            return _field;
        }

        public bool IsMatchingField(Guid fieldId)
        {
            return _field.FieldID == fieldId;
        }

        /// <summary>
        /// Searches all of the field's plantings, including those without a row. Like
        /// IsMatchingField, it needs SetData to have run, otherwise the null field or list throws.
        /// </summary>
        public bool HasMatchingCropPlanting(Guid cropPlantingId)
        {
            return _cropPlantings.Any(cp => cp.CropPlantingID == cropPlantingId);
        }

        #endregion

        #region Commands

        
        /// <summary>
        /// Created once on first access. Inside a tabbed view the history opens as a tab through
        /// the navigator. Otherwise, if App is set, it opens in a fixed-size window at 75% of the
        /// main form, floored, so a 1280 by 800 form gives 960 by 600. With neither set, nothing
        /// happens.
        /// </summary>
        public ICommand HistoryCommand =>
           _historyCommand ??= new DelegateCommand(() =>
            {
                if (TabbedView != null)
                {
                    _fieldCropPlantingsHistoryViewTabNavigator.DisplayFieldCropPlantingsHistoryView(
                        TabbedView, _farm, _field);

                    return;
                }

                if (App == null) return;

                var vm = new FieldCropPlantingsHistoryViewModel();
                vm.SetField(App, _farm, _field);

                var width = (int)Math.Floor(App.MainForm.Width * 0.75);
                var height = (int)Math.Floor(App.MainForm.Height * 0.75);

                App.DisplayWPFWindow(TabbedView, $"Crop History - {FieldName}",
                    System.Windows.ResizeMode.NoResize, new FieldCropPlantingsHistoryView(), vm, width, height);
            });

        /// <summary>
        /// Follows the same tab-or-window rule as HistoryCommand. In the window case the editor
        /// view model is resolved from the current user's service provider, and GetRequiredService
        /// throws if it is not registered. The window is titled with the field name.
        /// </summary>
        public ICommand EditCommand =>
            _editCommand ??= new DelegateCommand(() =>
            {
                if (TabbedView != null)
                {
                    _fieldCropPlantingsViewTabNavigator.DisplayFieldCropPlantingEditView(TabbedView, App, _farm, _field,
                        _selectedCropYear);

                    return;
                }

                if (App == null) return;
                
                var vm = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FieldCropPlantingsViewViewModel>();
                
                vm.TabbedView = TabbedView;
                vm.SetField(App, _farm, _field, _selectedCropYear);

                var width = (int)Math.Floor(App.MainForm.Width * 0.75);
                var height = (int)Math.Floor(App.MainForm.Height * 0.75);

                App.DisplayWPFWindow(TabbedView, FieldName, 
                    System.Windows.ResizeMode.NoResize, new FieldCropPlantingsView(), vm, width, height);
            });

        #endregion
    }
}
