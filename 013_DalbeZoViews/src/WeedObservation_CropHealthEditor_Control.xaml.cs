using System.Windows.Controls;

namespace DalbeZo.Views
{
    public partial class WeedObservation_CropHealthEditor_Control : UserControl
    {
        /// <summary>
        /// Code-behind holds only the generated initialisation; behaviour lives in
        /// WeedObservation_CropHealthEditor_ViewModel.
        /// </summary>
        public WeedObservation_CropHealthEditor_Control()
        {
            InitializeComponent();
        }
    }
}
