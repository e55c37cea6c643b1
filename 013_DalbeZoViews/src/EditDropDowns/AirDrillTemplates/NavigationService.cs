/*
 * Shows the given add view in a new modal window, with the view as both the window's content and
 * its data context; ShowDialog blocks until that window closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public class NavigationService
    {
        public void ShowWindow1Screen(AirDrillTemplatesAddProductView window1View)
        {
            Window window1 = new Window();
            window1.DataContext = window1View;
            window1.Content = window1View;
            window1.ShowDialog();
        }
    }
}
