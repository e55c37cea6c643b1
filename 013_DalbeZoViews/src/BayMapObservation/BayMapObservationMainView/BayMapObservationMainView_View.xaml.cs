/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, which loads
 * the layout defined in the matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL.GIS;
using DalbeZo.Views.BayMapObservation;

namespace DalbeZo.Views.BayMapObservation.BayMapObservationMainView
{
    /// <summary>
    /// Interaction logic for BayMapObservationMainView_View.xaml
    /// </summary>
    public partial class BayMapObservationMainView_View : UserControl
    {
        public BayMapObservationMainView_View()
        {
            InitializeComponent();
        }
    }
}
