/*
 * Builds the WPF control for the Parquet file viewer by loading its XAML layout.
 */
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.ParquetView.Parquet_Viewer
{
    public partial class Parquet_Viewer_View : UserControl
    {
        public Parquet_Viewer_View()
        {
            InitializeComponent();
        }
    }
}
