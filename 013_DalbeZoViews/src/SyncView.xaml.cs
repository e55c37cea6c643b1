/*
 * Code-behind for the sync view, which only loads its XAML layout.
 */
using System.Windows.Controls;
using CropRecordsClientDB;
using System.Windows;
using CropRecordsWPF;

namespace DalbeZo.Views
{
    public partial class SyncView : UserControl
    {
#pragma warning restore 1591

        public SyncView()
        {
            InitializeComponent();
        }
    }
}
