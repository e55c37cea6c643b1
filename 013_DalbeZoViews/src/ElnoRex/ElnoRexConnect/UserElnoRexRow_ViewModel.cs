/*
 * Holds one row of the user's ElnoRex list: the name, the owning company name and the worker
 * status. It is shown with the same ElnoRexRowView as the admin row.
 */
using DalbeZo.Views.ElnoRex.ElnoRexWorkerStatus;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    public class UserElnoRexRow_ViewModel : ViewModelBase
    {
        private string _name;
        private string _ownedByCompany;
        /// <summary>
        /// Starts as Loading and keeps that value until a status lookup assigns one.
        /// </summary>
        private ElnoRexWorkerStatus.ElnoRexWorkerStatus _workersStatus = ElnoRexWorkerStatus.ElnoRexWorkerStatus.Loading;

        public override Type WPFViewType()
        {
            return typeof(ElnoRexRowView);
        }

        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string OwnedByCompany { get => _ownedByCompany; set => SetProperty(ref _ownedByCompany, value); }

        public ElnoRexWorkerStatus.ElnoRexWorkerStatus WorkersStatus { get => _workersStatus; set => SetProperty(ref _workersStatus, value); }

        /// <summary>
        /// Writes both fields before raising either notice, so a binding refreshed by either notice
        /// already sees both new values.
        /// </summary>
        public void SetElnoRexResultV1(ServerSync_GetElnoRexs_ElnoRex_Result_V1 elnoRex)
        {
            _name = elnoRex.ElnoRexName;
            _ownedByCompany = elnoRex.OwnedByCompany;

            RaisePropertyChanged(nameof(Name));
            RaisePropertyChanged(nameof(OwnedByCompany));
        }
    }
}
