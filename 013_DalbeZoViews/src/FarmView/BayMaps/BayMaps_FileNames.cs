/*
 * An empty view model that derives from ViewModelBase and adds nothing beyond a parameterless
 * constructor with an empty body.
 */
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.BayMaps
{
    public class BayMaps_filenames: ViewModelBase
    {
        public BayMaps_filenames()
        {
        }
    }
}
