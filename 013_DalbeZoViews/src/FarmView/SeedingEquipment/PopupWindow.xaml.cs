/*
 * Code-behind for a popup user control. It only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// Interaction logic for PopupWindowView.xaml
    /// </summary>

    public partial class PopupWindowView : UserControl
    {
        
        public PopupWindowView()
        {
            // Builds the controls declared in the XAML markup.
            this.InitializeComponent();
        }
    }

}
