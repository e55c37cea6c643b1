/*
 * Code-behind for one row in the tasks list; it only loads its XAML layout.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Logistics
{
	public partial class LogisticsTasks_View_Row : UserControl
    {
        public LogisticsTasks_View_Row()
        {
            InitializeComponent();
        }
    }
}
