/*
 * Code-behind for the database timing panel; its constructor only loads the controls declared in
 * the XAML through InitializeComponent.
 */
using DalbeZo.Views.MainWPF;
using System.Windows.Controls;

namespace DalbeZo.Views
{
    /// <summary>
    /// Interaction logic for DatabaseTiming_View.xaml
    /// </summary>
    public partial class DatabaseTiming_View : UserControl
    {
        public DatabaseTiming_View()
        {
            InitializeComponent();
        }
    }
}
