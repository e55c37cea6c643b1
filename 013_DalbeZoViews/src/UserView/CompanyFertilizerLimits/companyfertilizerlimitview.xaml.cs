/*
 * Code-behind for a WPF user control; its constructor only builds the layout declared in the
 * matching XAML through InitializeComponent, with no logic of its own.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.CompanyFertilizerLimits
{
    /// <summary>
    /// Interaction logic for CompanyFertilizerLimitView.xaml
    /// </summary>
    public partial class CompanyFertilizerLimitView : UserControl
    {
        public CompanyFertilizerLimitView()
        {
            InitializeComponent();
        }
    }
}
