/*
 * Holds the filter selections for the ElnoRex image list. The selections are ElnoRex, farm, field,
 * crop and a date range, alongside the option collections they are picked from. Every selection
 * setter except the dates ignores null. When SetProperty reports a change and IsFiltering is
 * false, a changed farm calls OnFarmPropertyChanged and every other selection calls
 * OnFilterPropertyChanged. The owner assigns both callbacks. ResetFiltersAsync writes the backing
 * fields directly, so the setters' callbacks do not fire once per field. It then awaits a single
 * filter run and raises the change notifications afterwards.
 */
using DalbeZo.Views.FarmAndFieldPicker;
using CropRecordsWPF;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageList
{
    /// <summary>
    /// Interaction logic for ElnoRexSelectionFilterView.xaml
    /// </summary>
    public partial class ElnoRexSelectionFilterView : UserControl
    {
        public ElnoRexSelectionFilterView()
        {
            this.InitializeComponent();
            Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
        }
    }

    public class ElnoRexSelectionFilterViewModel : ViewModelBase
    {
        private ObservableCollection<string> _elnoRexs;
        public ObservableCollection<string> ElnoRexs
        {
            get { return _elnoRexs; }
            set
            {
                SetProperty(ref _elnoRexs, value);
            }
        }

        private Guid _fieldId = Guid.Empty;
        public Guid FieldId
        {
            get { return _fieldId; }
            set
            {
                SetProperty(ref _fieldId, value);
            }
        }

        private ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> _farms;
        private ObservableCollection<string> _fields;
        private ObservableCollection<string> _crops;




        public ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> Farms
        {
            get { return _farms; }
            set
            {
                SetProperty(ref _farms, value);
            }
        }
        public ObservableCollection<string> Fields
        {
            get { return _fields; }
            set
            {
                SetProperty(ref _fields, value);
            }
        }
        public ObservableCollection<string> Crops
        {
            get { return _crops; }
            set
            {
                SetProperty(ref _crops, value);
            }
        }

        private string _elnoRex = string.Empty;
        public string ElnoRex
        {
            get
            {
                return _elnoRex;
            }
            set
            {
                // A null value is dropped rather than stored, so the current selection stays.
                if (value is null)
                    return;
                if (SetProperty(ref _elnoRex, value) && !_isFiltering)
                    OnFilterPropertyChanged?.Invoke();
            }
        }

        /// <summary>
        /// The default "All" farm uses a fixed id; ResetFiltersAsync builds the same name and id,
        /// so both describe the same unfiltered farm choice.
        /// </summary>
        private FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID _farm = new(AllSelection, Guid.Parse("532403a5-a42e-464d-b497-550c37f81318"));
        public FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID Farm
        {
            get
            {
                return _farm;
            }
            set
            {
                if (value is null)
                    return;
                if (SetProperty(ref _farm, value) && !_isFiltering)
                    OnFarmPropertyChanged?.Invoke();
            }
        }

        public const string AllSelection = "All";

        private string _field = string.Empty;
        public string Field
        {
            get
            {
                return _field;
            }
            set
            {
                if (value is null)
                    return;
                if (SetProperty(ref _field, value) && !_isFiltering)
                    OnFilterPropertyChanged?.Invoke();
            }
        }

        private string _crop = string.Empty;
        public string Crop
        {
            get
            {
                return _crop;
            }
            set
            {
                if (value is null)
                    return;
                if (SetProperty(ref _crop, value) && !_isFiltering)
                    OnFilterPropertyChanged?.Invoke();
            }
        }

        /// <summary>
        /// While true, selection setters still store and notify but run neither callback.
        /// </summary>
        private bool _isFiltering;
        public bool IsFiltering
        {
            get { return _isFiltering; }
            set
            {
                SetProperty(ref _isFiltering, value);
            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                if (SetProperty(ref _startDate, value) && !_isFiltering)
                    OnFilterPropertyChanged?.Invoke();
            }
        }

        private DateTime _endDate;
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if (SetProperty(ref _endDate, value) && !_isFiltering)
                    OnFilterPropertyChanged?.Invoke();
            }
        }
        /// <summary>
        /// ResetFiltersAsync calls this without a null check, so it must be assigned before a
        /// reset.
        /// </summary>
        public Func<Task> OnFilterPropertyChanged { get; set; }
        public Func<Task> OnFarmPropertyChanged { get; set; }

        /// <summary>
        /// For example, ResetFiltersAsync(false) sets ElnoRex, Field and Crop to "All", keeps the
        /// chosen farm, runs the filter once and then notifies the three properties. Passing true
        /// also resets the farm to the default "All" entry. That raises Farm's notification before
        /// filtering, but OnFarmPropertyChanged is not called.
        /// </summary>
        public async Task ResetFiltersAsync(bool resetFarm)
        {
            _elnoRex = AllSelection;
            _field = AllSelection;
            _crop = AllSelection;

            if (resetFarm)
            {
                _farm = new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID(AllSelection, Guid.Parse("532403a5-a42e-464d-b497-550c37f81318"));
                OnPropertyChanged("Farm");
            }
            await OnFilterPropertyChanged();

            // These notifications come after the filter run has finished.
            OnPropertyChanged("ElnoRex");
            OnPropertyChanged("Field");
            OnPropertyChanged("Crop");
        }

        /// <summary>
        /// Tells the framework which control displays this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(ElnoRexSelectionFilterView);
        }
    }
}
