/*
 * Code-behind for one results row; its constructor only loads the XAML layout, so what the row
 * shows and does comes from whatever is bound to it.
 */
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Views;
using CropRecordsClientDB;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for AddSprayToMultiple_Results_Row_View.xaml
    /// </summary>
    public partial class AddSprayToMultiple_Results_Row_View : UserControl
    {
        public AddSprayToMultiple_Results_Row_View()
        {
            InitializeComponent();
        }
    }
}
