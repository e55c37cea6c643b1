/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, which loads
 * the layout defined in the matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views.BayMapObservation;
using CropRecordsClientDB;
using CropRecordsPCL.GIS;

namespace DalbeZo.Views.BayMapObservation.BayMapObservationMainView
{
    /// <summary>
    /// Interaction logic for BayMapObservationMainView_Preview.xaml
    /// </summary>
    public partial class BayMapObservationMainView_Preview : UserControl
    {
        public BayMapObservationMainView_Preview()
        {
            InitializeComponent();
        }
    }
}
