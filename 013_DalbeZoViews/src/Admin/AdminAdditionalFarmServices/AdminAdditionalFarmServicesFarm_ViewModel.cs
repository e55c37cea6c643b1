/*
 * Holds one company's ID and name and its list of service view models. Disposing it runs the base
 * disposal first and then empties Services through ViewModelBase_Manager.
 */
using System;
using System.Collections.ObjectModel;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminAdditionalFarmServices
{
    public class AdminAdditionalFarmServicesFarm_ViewModel : ViewModelBase
    {
        public ObservableCollection<AdminAdditionalFarmServicesService_ViewModel> Services { get; set; } = new();
        public Guid CompanyId { get; init; }
        public string CompanyName { get; init; }

        public override void Dispose()
        {
            base.Dispose();
            ViewModelBase_Manager.ClearObservableCollection(Services);
        }
    }
}
