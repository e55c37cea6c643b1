/*
 * Wraps one surfer grid so view buttons can watch it. Every assignment, including null and
 * unchanged values, raises a SurferGrid change notification.
 */
using CropRecordsPCL.GIS.SurferGrid;


namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public class SWATMapsWorkFlowGrid : ViewModelBase
    {
        CropRecordsPCL.GIS.SurferGrid.Grid _surferGrid;

        public CropRecordsPCL.GIS.SurferGrid.Grid SurferGrid
        {
            get => _surferGrid;

            set
            {
                _surferGrid = value;
                RaisePropertyChanged(nameof(SurferGrid));
            }
        }


    }
}
