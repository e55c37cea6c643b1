/*
 * Represents one additional farm service as an on/off toggle. Setting Enabled to a new value
 * stores it, raises a change notification, and then runs the command passed to the constructor
 * with a null parameter, so the owner can react to every real toggle.
 */
using System;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    public class AdminAdditionalFarmServicesFilter_ViewModel : ViewModelBase
    {
        public AdminAdditionalFarmServicesFilter_ViewModel(ICommand onEnabledChanged)
        {
            OnEnabledChanged = onEnabledChanged;
        }
        public Guid AdditionalFarmServiceId { get; init; }
        private bool _enabled;

        public bool Enabled
        {
            get => _enabled;
            set
            {
                // Assigning the current value again returns here, so neither the notification nor
                // the command fires.
                if (_enabled == value)
                {
                    return;
                }

                _enabled = value;
                RaisePropertyChanged(nameof(Enabled));
                OnEnabledChanged.Execute(null);
            }
        }

        private ICommand OnEnabledChanged { get; set; }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
