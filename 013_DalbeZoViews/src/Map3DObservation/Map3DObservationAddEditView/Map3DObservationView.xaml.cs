#pragma warning disable WFO5001
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Map3DObservation.Map3DObservationAddEditView
{
    /// <summary>
    /// Interaction logic for Map3DObservationView.xaml
    /// </summary>
    public partial class Map3DObservationView : UserControl
    {
        public Map3DObservationView()
        {
            // Builds the controls declared in the paired XAML, so any named element is null until
            // this call returns.
            InitializeComponent();

            
        }


    }
}
