/*
 * Code-behind for the WPF tasks list view; it only loads its XAML, and its view model supplies the
 * data.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Logistics
{
	public partial class LogisticsTasks_View : UserControl
    {
        public LogisticsTasks_View()
        {
            InitializeComponent();
        }
    }
}
