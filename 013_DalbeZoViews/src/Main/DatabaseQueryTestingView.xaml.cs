/*
 * Code-behind for the database query testing user control. Its only work is the constructor's
 * InitializeComponent call, which builds the elements declared in the matching XAML. Whatever the
 * view shows or does comes from the data context set on it.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.Main
{
    /// <summary>
    /// Interaction logic for DatabaseQueryTestingView.xaml
    /// </summary>
    public partial class DatabaseQueryTestingView : UserControl
    {
        /***************************************************************************************************************************/
        #region Constructors
        public DatabaseQueryTestingView()
        {
            InitializeComponent();
        }
        #endregion
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
    }
}
