/*
 * Code-behind for the control that shows one topic history entry. The constructor just calls
 * InitializeComponent to build its markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFieldQualeVexDetails
{
    /// <summary>
    /// Interaction logic for AdminFieldQualeVexDetails_TopicHistory_View.xaml
    /// </summary>
    public partial class AdminFieldQualeVexDetails_TopicHistory_View : UserControl
    {
        public AdminFieldQualeVexDetails_TopicHistory_View()
        {
            InitializeComponent();
        }
    }
}
