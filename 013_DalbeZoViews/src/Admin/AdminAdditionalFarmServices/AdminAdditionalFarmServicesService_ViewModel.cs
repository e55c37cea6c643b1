/*
 * Wraps one farm's additional-service DTO for display and reads Enabled straight from that DTO. A
 * change to Enabled is not written here: it is handed, together with this instance, to the command
 * supplied by the owner. Input is allowed only for the current or a later crop year, which is
 * checked in the constructor and again whenever UpdateInputEnabled is called.
 */
using System;
using CropRecordsPCL.ServerConnection;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    public class AdminAdditionalFarmServicesService_ViewModel : ViewModelBase
    {
        public AdminAdditionalFarmServicesFarm_ViewModel Parent;

        private FarmAdditionalFarmServiceDto _dto;

        private bool _inputEnabled;

        public bool EnableInput { get; set; }

        public FarmAdditionalFarmServiceDto Dto
        {
            get => _dto;
            set
            {
                _dto = value;
                RaisePropertyChanged("Dto");
                // Enabled reads from the DTO, so replacing the DTO also changes Enabled and must
                // notify it.
                RaisePropertyChanged(nameof(Enabled));
            }
        }

        public bool Enabled
        {
            get => Dto.Enabled;
            set
            {
                // Prevent firing when no value change
                if (Enabled == value)
                {
                    return;
                }
                // Prevent firing when input is disabled
                if (!InputEnabled)
                {
                    return;
                }

                // We need to pass information back up to the parent VM from here. The easiest way is to use this command...
                OnEnabledChanged.Execute((this, value));
            }
        }

        private ICommand OnEnabledChanged { get; set; }

        public bool InputEnabled
        {
            get => _inputEnabled;
            set
            {
                _inputEnabled = value;
                RaisePropertyChanged("InputEnabled");
            }
        }

        public AdminAdditionalFarmServicesService_ViewModel(AdminAdditionalFarmServicesFarm_ViewModel parent, FarmAdditionalFarmServiceDto serviceDto, ICommand onEnabledChanged, int selectedCropYear)
        {
            Parent = parent;
            Dto = serviceDto;
            OnEnabledChanged = onEnabledChanged;

            UpdateInputEnabled(selectedCropYear);
        }

        public void UpdateInputEnabled(int selectedCropYear)
        {
            // Compares against the current UTC year. A crop year one below it disables input,
            // while the current year or any later one enables it.
            if (selectedCropYear < DateTime.UtcNow.Year)
            {
                InputEnabled = false;
                return;
            }
            InputEnabled = true;
        }
    }
}
