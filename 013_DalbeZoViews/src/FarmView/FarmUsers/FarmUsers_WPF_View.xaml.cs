/*
 * Code-behind for the farm users control, which FarmUsers_View_ViewModel names as its view through
 * WPFViewType. The constructor only loads the XAML.
 */
using CropRecordsClientDB;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace DalbeZo.Views.FarmView.FarmUsers
{
    /// <summary>
    /// Interaction logic for FarmUsers_WPF_View.xaml
    /// </summary>
    public partial class FarmUsers_WPF_View : UserControl
    {
        public FarmUsers_WPF_View()
        {
            InitializeComponent();
        }

    }


}
