/*
 * Code-behind for the SwatMap observation editor view; the constructor only builds the
 * XAML-defined controls through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SwatMapObservation.SwatMapObservationAddEditView
{
    /// <summary>
    /// Interaction logic for SwatMapObservationView.xaml
    /// </summary>
    public partial class SwatMapObservationView : UserControl
    {
        public SwatMapObservationView()
        {
            InitializeComponent();
        }
    }
}
