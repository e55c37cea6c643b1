/*
 * Code-behind for the bay map add and edit control; the constructor only loads the layout defined
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.BayMapObservation.BayMapObservationAddEditView
{
    /// <summary>
    /// Interaction logic for BayMapObservationView.xaml
    /// </summary>
    public partial class BayMapObservationView : UserControl
    {
        public BayMapObservationView()
        {
            InitializeComponent();
        }
    }
}
