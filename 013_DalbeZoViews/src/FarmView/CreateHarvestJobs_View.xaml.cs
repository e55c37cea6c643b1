/*
 * Code-behind for a WPF user control whose constructor only loads the XAML layout. No other logic
 * is defined for it here.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FarmView
{
    /// <summary>
    /// Interaction logic for CreateHarvestJobs_View.xaml
    /// </summary>
    public partial class CreateHarvestJobs_View : UserControl
    {
        public CreateHarvestJobs_View()
        {
            InitializeComponent();
        }
    }
}
