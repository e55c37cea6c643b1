/*
 * Code-behind for a WPF user control; its constructor loads the layout defined in the paired XAML
 * file.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemStats
{
    /// <summary>
    /// Interaction logic for AdminSystemStatsWPF.xaml
    /// </summary>
    public partial class AdminSystemStatsWPF : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AdminSystemStatsWPF()
        {
            // InitializeComponent builds the controls from the XAML, so without it the control
            // shows nothing.
            this.InitializeComponent();
        }
    }
}
