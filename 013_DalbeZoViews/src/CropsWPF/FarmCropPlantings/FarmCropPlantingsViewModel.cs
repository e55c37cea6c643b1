/*
 * Backs the farm crop plantings page, which shows a newest-first list of crop years beside the
 * scrolling planting timeline for one farm. SetApp builds the timeline view model from the
 * container and loads it. It then watches StartMonth, so scrolling into another calendar year
 * selects or adds that year in the list, and fills the year list last. Picking a year through
 * SelectedCropYear reloads the timeline at January of that year. EditSelected hands the ticked
 * fields to a batch-edit view, through the tab navigator when a tabbed view is present and
 * otherwise in a separate window.
 */
using System.Threading.Tasks;
using System;
using System.ComponentModel;
using System.Linq;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    [SRDITransient]
    public class FarmCropPlantingsViewModel : ViewModelBase
    {
        #region Fields

        readonly FarmCropPlantingsOverViewTabNavigator _farmCropPlantingsOverViewTabNavigator;
        private FarmCropPlantingScrollViewModel _farmCropPlantingScrollView;
        private Farm_Desktop _farm;
        private int _cropYear;
        private BindingList<FarmCropPlantingsCropYearViewModel> _cropYears;
        private FarmCropPlantingsCropYearViewModel _selectedCropYear;
        private string _farmName;
        private bool _yearListVisible;
        private RelayCommand<int> _yearSelectedCommand;
        private ICommand _editSelectedCommand;
        private string _pageTitle;

        private readonly IServiceProvider _serviceProvider;

        #endregion

        #region Properties

        /// <summary>
        /// A new command is built on each read; it toggles the year list.
        /// </summary>
        public ICommand PickYearCommand => new DelegateCommand(() => { YearListVisible = !YearListVisible; });

        public ICommand EditSelectedCommand => _editSelectedCommand ?? (_editSelectedCommand = new CropRecordsWPF.DelegateCommand(EditSelected));

        public RelayCommand<int> YearSelectedCommand => _yearSelectedCommand ?? (_yearSelectedCommand = new RelayCommand<int>(YearSelectedButtonPressed));

        public FarmCropPlantingScrollViewModel FarmCropPlantingScrollView
        {
            get => _farmCropPlantingScrollView;
            set => SetProperty(ref _farmCropPlantingScrollView, value);
        }

        public string PageTitle 
        {
            get => _pageTitle;
            set => SetProperty(ref _pageTitle, value);
        }

        public BindingList<FarmCropPlantingsCropYearViewModel> CropYears
        {
            get => _cropYears;
            set => SetProperty(ref _cropYears, value);
        }

        /// <summary>
        /// Setting a non-null year reloads the timeline at that year's January, so SetApp must
        /// already have created the timeline. Null is stored but neither reloads nor notifies.
        /// </summary>
        public FarmCropPlantingsCropYearViewModel SelectedCropYear
        {
            get => _selectedCropYear;
            set
            {
                _selectedCropYear = value;
                // If no values then just return
                if (_selectedCropYear == null)
                {
                    return;
                }


                _cropYear = _selectedCropYear.CropYear;
                _farmCropPlantingScrollView.LoadData(TabbedView, _cropYear);
                RaisePropertyChanged(nameof(SelectedCropYear));
                RaisePropertyChanged(nameof(FarmCropPlantingScrollView));
            }
        }

        public string FarmName
        {
            get => _farmName;
            set 
            {
                _farmName = value;
                OnPropertyChanged("FarmName");
            }
        }

        public bool YearListVisible
        {
            get => _yearListVisible; 
            set => SetProperty(ref _yearListVisible, value);
            }
        #endregion


        public FarmCropPlantingsViewModel(FarmCropPlantingsOverViewTabNavigator farmCropPlantingsOverViewTabNavigator, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _farmCropPlantingsOverViewTabNavigator = farmCropPlantingsOverViewTabNavigator;
            CropYears = new BindingList<FarmCropPlantingsCropYearViewModel>();
            HeaderText = "Crops";
        }

        public override Type WPFViewType()
        {
            return typeof(FarmCropPlantingsView);
        }

        /// <summary>
        /// Expects SetApp to have run, because the timeline view model is disposed here.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CropYears);
            FarmCropPlantingScrollView.Dispose();
            base.Dispose();
        }

        public void SetApp(int cropYear, Farm_Desktop farm)
        {
            try
            {
                // LoadingData stays true for the whole load and is reset in finally even if a step
                // throws.
                LoadingData = true;
                _farm = farm;
                _cropYear = cropYear;

                FarmName = farm.FarmName;
                PageTitle = "Crop Plantings Overview " + farm.FarmName;
                HeaderText = "Crops-" + farm.FarmName;
                YearListVisible = false;

                // A fresh timeline view model on each call; SetData loads it for cropYear before
                // the year list exists.
                FarmCropPlantingScrollView = _serviceProvider.GetRequiredService<FarmCropPlantingScrollViewModel>();
                FarmCropPlantingScrollView.SetData(TabbedView, App, _farm, cropYear);
                FarmCropPlantingScrollView.PropertyChanged += (_, args) =>
                {
                    // Fires after each shift. LoadData sets the start month without this
                    // notification, so reloads do not come through here.
                    if (args.PropertyName == nameof(FarmCropPlantingScrollView.StartMonth))
                    {
                        int selectedScrollViewStartMonthYear = _farmCropPlantingScrollView.StartMonth.Year;
                        // With no year selected (a requested year outside the list), the start
                        // month's year is selected below.
                        int? selectedCropYearYear = _selectedCropYear?.CropYear;
                        if (selectedScrollViewStartMonthYear != selectedCropYearYear)
                        {
                            var cropYearViewModel = _cropYears.FirstOrDefault(x => x.CropYear == FarmCropPlantingScrollView.StartMonth.Year);

                            if (cropYearViewModel == null)
                            {
                                cropYearViewModel = CreateCropYearViewModel(App, selectedScrollViewStartMonthYear, false);
                                // The list runs newest first, so a year above the current maximum
                                // goes to the top; any other missing year is appended at the end.
                                if (selectedScrollViewStartMonthYear > _cropYears.Max(x => x.CropYear))
                                {
                                    _cropYears.Insert(0, cropYearViewModel);
                                }
                                else
                                {
                                    _cropYears.Add(cropYearViewModel);
                                }
                                RaisePropertyChanged(nameof(CropYears));
                            }

                            //Need to do this without firing a load
                            _selectedCropYear = cropYearViewModel;
                            // Going through the SelectedCropYear setter would call LoadData, which
                            // resets the window to January and undoes the shift; only the
                            // notification is raised here.
                            RaisePropertyChanged(nameof(SelectedCropYear));
                        }
                    }
                };


                // Runs after the handler is attached, and selects cropYear without a reload
                // because it assigns the backing field.
                BindCropYears(App, cropYear, farm);
            }
            catch (Exception)
            {
            }
            finally
            {
                LoadingData = false;
            }
        }

        private void BindCropYears(CropRecordsApp app, int cropYear, Farm_Desktop farm)
        {
            ViewModelBase_Manager.ClearBindingList(_cropYears);

            List<int> cropYears = Farm_Manager.CropYearsPlanted(farm);

            int thisCalendarYear = DateTime.Now.Year;
            // The range covers at least five years back and one year ahead of now, widened to
            // include every planted year. Example: in 2025 with plantings in 2015 and 2024 it runs
            // from 2026 down to 2015; with no plantings, from 2026 down to 2020.
            int minYear = Math.Min(thisCalendarYear - 5,cropYears.Count != 0 ? cropYears.Min() : thisCalendarYear - 5);
            int maxYear = Math.Max(thisCalendarYear + 1, cropYears.Count != 0 ?cropYears.Max() : thisCalendarYear + 1);

            // The default marker follows the signed-in user's saved default, or the requested year
            // when there is no user.
            int searchValue = app.NavigationState.ClientDeviceUser?.DefaultCropYear ?? _cropYear;

            for (int i = maxYear; i >= minYear; i--)
            {
                var viewModel = CreateCropYearViewModel(app, i, searchValue == i);
                _cropYears.Add(viewModel);
            }

            var selectedCropYear = _cropYears.FirstOrDefault(t => t.CropYear == cropYear);
            // A requested year outside the range is appended but not selected, leaving the
            // previous selection in place, which is null on first load.
            if (selectedCropYear != null)
            {
                _selectedCropYear = selectedCropYear;
            }
            else
            {
                _cropYears.Add(CreateCropYearViewModel(app, cropYear, false));
            }

            RaisePropertyChanged(nameof(SelectedCropYear));
            RaisePropertyChanged(nameof(CropYears));
        }

        private FarmCropPlantingsCropYearViewModel CreateCropYearViewModel(CropRecordsApp app,int year, bool isDefault)
        {
            return new FarmCropPlantingsCropYearViewModel(app,this,year, isDefault);
        }

        /// <summary>
        /// Only hides the year list.
        /// </summary>
        private async Task YearSelectedButtonPressed(int cropYear)
        {
            YearListVisible = false;
            await Task.CompletedTask;
        }

        private async Task EditSelected()
        {
            List<Field> selected = _farmCropPlantingScrollView.GetSelectedFields();
            // if we have TabbedView then we are in WPF Client3
            if (TabbedView != null)
            {
                // The edited year is the selected list item's, falling back to the year passed to
                // SetApp.
                _farmCropPlantingsOverViewTabNavigator.DisplayFarmCropPlantingsBatchEdit(TabbedView, _farm, _selectedCropYear?.CropYear ?? _cropYear, selected);
            }
            // If we have app then we are in Blazor
            else if (App != null)
            {
                // The batch-edit view model comes from the current user's service provider. It
                // gets App and TabbedView before its SetApp, and is then shown in a non-resizable
                // window.
                var viewModel = App.Data.SelectedClientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<FarmCropPlantingsBatchEditViewModel>();
                viewModel.TabbedView = TabbedView;
                viewModel.App = App;
                viewModel.SetApp(_farm, _selectedCropYear?.CropYear ?? _cropYear, selected);
                App.DisplayWPFWindow(TabbedView, _farm.FarmName + "Batch Edit", System.Windows.ResizeMode.NoResize, new FarmCropPlantingsBatchEditView(), viewModel);
            }
            await Task.CompletedTask;
        }

        
        /// <summary>
        /// Called by each year item's set-as-default command before that item marks itself.
        /// </summary>
        public void SetAllCropYearsToNotDefault()
        {
            foreach (var item in CropYears)
            {
                item.IsDefaultCropYear = false;
            }
        }
    }
}
