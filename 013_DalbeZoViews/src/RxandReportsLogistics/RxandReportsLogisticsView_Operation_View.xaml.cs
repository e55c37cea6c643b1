/*
 * Code-behind for the operation view; the constructor only builds the control from its XAML, so
 * its behavior comes from the markup and its bindings.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Controls.Primitives;

namespace DalbeZo.Views.RxandReportsLogistics
{
    /// <summary>
    /// Interaction logic for RxandReportsLogisticsView_Operation_View.xaml
    /// </summary>
    public partial class RxandReportsLogisticsView_Operation_View : UserControl
    {
        public RxandReportsLogisticsView_Operation_View()
        {
            InitializeComponent();
        }
    }
}
