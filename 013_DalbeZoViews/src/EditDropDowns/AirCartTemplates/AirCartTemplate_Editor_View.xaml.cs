/*
 * Code-behind for the air cart template editor view; its constructor only loads the layout defined
 * in XAML.
 */
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    /// <summary>
    /// Interaction logic for AirCartTemplate_Editor_View.xaml
    /// </summary>
    public partial class AirCartTemplate_Editor_View : UserControl
    {
        public AirCartTemplate_Editor_View()
        {
            InitializeComponent();
        }
    }
}
