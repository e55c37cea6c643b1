/*
 * Code-behind for the storage-location detail control; its constructor loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;


namespace DalbeZo.Views.FarmView.FarmInventory
{
    public partial class FarmInventory_StorageLocation_View : UserControl
    {
        public FarmInventory_StorageLocation_View()
        {
            InitializeComponent();
        }

        private void TextBlock_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }
    }
}
