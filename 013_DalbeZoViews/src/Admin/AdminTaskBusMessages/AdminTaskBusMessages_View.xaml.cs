/*
 * Code-behind for the task bus messages list view. It only builds the controls declared in its
 * XAML, through InitializeComponent.
 */
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.Admin.AdminTaskBusMessages
{
    /// <summary>
    /// Interaction logic for AdminTaskBusMessages_View.xaml
    /// </summary>
    public partial class AdminTaskBusMessages_View : UserControl
    {
        public AdminTaskBusMessages_View()
        {
            InitializeComponent();
        }
    }
}
