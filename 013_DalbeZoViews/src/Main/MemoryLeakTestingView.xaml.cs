/*
 * Code-behind for the memory-leak testing user control. The constructor's InitializeComponent call
 * builds the controls declared in XAML. The list and buttons it shows get their data and commands
 * from the data context set on it.
 */
using System.Windows.Controls;
using System.Windows;

namespace DalbeZo.Views.Main
{
    /// <summary>
    /// Interaction logic for MemoryLeakTestingView.xaml
    /// </summary>
    public partial class MemoryLeakTestingView : UserControl
    {
        /***************************************************************************************************************************/
        #region Constructors
        public MemoryLeakTestingView()
        {
            InitializeComponent();
        }
        #endregion
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
        /***************************************************************************************************************************/
    }
}
