/*
 * Row view model for one weather-station-to-field mapping. It holds the mapping's dates, active
 * flag and chosen farm and field, and supplies the Farms and Fields lists for its pickers from the
 * farm/field list given at construction. Changing the farm clears the chosen field and rebuilds
 * Fields from that farm's fields.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.ServerConnection;
using System.Collections.ObjectModel;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs
{
    public class WeatherStationFieldMappingRowItem : ViewModelBase
    {
        private readonly Guid _qualeVexIotFieldMappingId;
        private readonly List<SystemFarmFieldLocationDto> _farmsAndFields = [];

        private Guid _selectedFarmId;
        private Guid _selectedFieldId;
        private DateTime _installDate;
        private DateTime _uninstallDate;
        private bool _active;

        public Guid QualeVexIotFieldMappingId => _qualeVexIotFieldMappingId;
        public Guid SelectedFarmId
        {
            get => _selectedFarmId;
            set
            {
                // Only a real change clears the field and rebuilds the list, so reassigning the
                // same farm keeps the current field.
                if (!SetProperty(ref _selectedFarmId, value)) return;
                // The field is cleared through the property so bindings are notified. It is
                // cleared before FilterFields runs, so a field of the old farm never stays
                // selected.
                SelectedFieldId = Guid.Empty;
                FilterFields();
            }
        }
        public Guid SelectedFieldId
        {
            get => _selectedFieldId;
            set => SetProperty(ref _selectedFieldId, value);
        }
        public DateTime InstallDate
        {
            get => _installDate;
            set => SetProperty(ref _installDate, value);
        }
        public DateTime UninstallDate
        {
            get => _uninstallDate;
            set => SetProperty(ref _uninstallDate, value);
        }
        public bool Active
        {
            get => _active;
            set => SetProperty(ref _active, value);
        }
        public ObservableCollection<NameAndId> Farms
        {
            get => _farms;
            set => SetProperty(ref _farms, value);
        }
        public ObservableCollection<NameAndId> Fields
        {
            get => _fields;
            set => SetProperty(ref _fields, value);
        }

        ObservableCollection<NameAndId> _farms = [];
        ObservableCollection<NameAndId> _fields = [];
        public WeatherStationFieldMappingRowItem(
            IQualeVexIOTFieldMappingProperties qualeVexIOTFieldMappingProperties,
            IEnumerable<SystemFarmFieldLocationDto> farmsAndFields)
        {
            _qualeVexIotFieldMappingId = qualeVexIOTFieldMappingProperties.QualeVexIOTFieldMappingId;
            // DateOnly values become DateTime values at midnight.
            _installDate = qualeVexIOTFieldMappingProperties.InstallDate.ToDateTime(TimeOnly.MinValue);
            _uninstallDate = qualeVexIOTFieldMappingProperties.UninstallDate.ToDateTime(TimeOnly.MinValue);
            // Backing fields are set directly so the stored field id survives; going through
            // SelectedFarmId would reset it to Guid.Empty.
            _selectedFarmId = qualeVexIOTFieldMappingProperties.FarmId;
            _selectedFieldId = qualeVexIOTFieldMappingProperties.FieldId;
            _active = qualeVexIOTFieldMappingProperties.Active;
            _farmsAndFields = farmsAndFields.ToList();

            // Must run after _farmsAndFields is filled, because FilterFields uses the stored farm
            // id to pick its field list.
            FilterFarms();
            FilterFields();
        }
        void FilterFarms()
        {
            // With no farms, the lists stay as the empty collections they started as and no change
            // is raised.
            if (_farmsAndFields.Count == 0)
                return;

            // Adds one entry per element of the list, with no de-duplication by farm id.
            _farms = new ObservableCollection<NameAndId>(_farmsAndFields
                .Select(f => new NameAndId
                {
                    ID = f.FarmId,
                    Name = f.FarmName
                }));
            RaisePropertyChanged(nameof(Farms));
        }
        void FilterFields()
        {
            if (_farmsAndFields.Count == 0)
                return;
            SystemFarmFieldLocationDto? selectedFarm = _farmsAndFields.FirstOrDefault(f => f.FarmId == _selectedFarmId);
            // A farm id that is not in the list, such as Guid.Empty, leaves Fields empty.
            if (selectedFarm is null)
            {
                _fields = [];
            }
            else
            {
                _fields = new ObservableCollection<NameAndId>(selectedFarm.Fields
                    .Select(f => new NameAndId
                    {
                        ID = f.FieldId,
                        Name = f.FieldName
                    }));
            }
            // The collection is replaced rather than edited, so this notification is what makes
            // bindings pick up the new list.
            RaisePropertyChanged(nameof(Fields));
        }
    }
}
