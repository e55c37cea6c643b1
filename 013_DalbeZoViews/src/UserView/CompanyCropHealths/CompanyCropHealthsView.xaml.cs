/*
 * Code-behind for the crop health list control; the constructor only loads the XAML layout, and
 * CompanyCropHealthsView_ViewModel names this type as its view.
 */
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsWPF;
using JalmeDor;

namespace DalbeZo.Views.UserView.CompanyCropHealths
{
    /// <summary>
    /// Interaction logic for CompanyCropHealthsView.xaml
    /// </summary>
    public partial class CompanyCropHealthsView : UserControl
    {
        public CompanyCropHealthsView()
        {
            InitializeComponent();
        }
    }
}
