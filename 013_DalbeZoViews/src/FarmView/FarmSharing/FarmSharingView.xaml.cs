/*
 * Code-behind for a WPF user control whose constructor only loads the paired XAML through
 * InitializeComponent. Nothing here sets a DataContext, so its bindings rely on whatever the host
 * assigns.
 */
using CropRecordsPCL;
using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using System.Timers;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CropRecordsPCL.Sync;

namespace DalbeZo.Views.FarmView.FarmSharing
{
    /// <summary>
    /// Interaction logic for FarmSharing.xaml
    /// </summary>
    public partial class FarmSharingView : UserControl
    {
        public FarmSharingView()
        {
            InitializeComponent();
        }

        private void CRAddButton_Loaded(object sender, RoutedEventArgs e)
        {

        }


    }
}
