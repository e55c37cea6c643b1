/*
 * Code-behind for the settings view. The constructor's InitializeComponent call builds the
 * XAML-declared controls. MainSettings_ViewModel pairs itself with this type through WPFViewType
 * and supplies all the behaviour.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.Main.MainSettings
{
    /// <summary>
    /// Interaction logic for MainSettingsView.xaml
    /// </summary>
    public partial class MainSettings_View : UserControl
    {
        /***************************************************************************************************************************/
        #region Constructors
        public MainSettings_View()
        {
            InitializeComponent();
        }
        #endregion
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
    }
}
