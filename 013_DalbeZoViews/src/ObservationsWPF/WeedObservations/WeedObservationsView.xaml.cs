/*
 * WPF user control that acts as the view for the weed observations screen.
 */
using System.Windows;
using System.Windows.Controls;

using CropRecordsClientDB;

namespace DalbeZo.Views.ObservationsWPF.WeedObservations
{
    public partial class WeedObservationsView : UserControl
    {
        public WeedObservationsView()
        {
            InitializeComponent();
        }
    }
}
