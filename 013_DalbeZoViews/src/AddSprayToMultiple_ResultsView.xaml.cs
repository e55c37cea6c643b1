/*
 * Code-behind for the jobs-created results view; its constructor only loads the XAML layout, and
 * the results view-model names this class as its view.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for AddSprayToMultiple_Results_View.xaml
    /// </summary>
    public partial class AddSprayToMultiple_Results_View  : UserControl
    {
        public AddSprayToMultiple_Results_View()
        {
            InitializeComponent();
        }
    }
}
